using UnityEngine;

/// <summary>
/// Switches off this object's children that carry a tag (the parts of the trailer being replaced).
/// </summary>
public class EnableObjectsWithTag : MonoBehaviour
{
    public string tagNameForDisabling;

    public void EnableObjectsWithTagMethod(string tagName)
    {
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child != transform && child.CompareTag(tagName))
                child.gameObject.SetActive(false);
        }
    }
}
