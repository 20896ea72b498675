using UnityEngine;

/// <summary>
/// A UI element a tutorial step can point at by key (the step's target); on enable it hands itself to every
/// ITutorialSelectableReceiver in the scene. highlight is shown while a step selects it.
/// </summary>
public class TutorialSelectableItem : MonoBehaviour
{
    public string key;
    public GameObject highlight;

    public string Key => string.IsNullOrEmpty(key) ? name : key;

    private void OnEnable()
    {
        foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
            if (behaviour is ITutorialSelectableReceiver receiver)
                receiver.ReceiveSelectableItem(this);
    }

    public void Select(bool selected)
    {
        if (highlight != null)
            highlight.SetActive(selected);
    }
}
