using UnityEngine;

/// <summary>
/// Switches off the objects that carry a tag (the trailer being replaced, tagged by its type).
/// </summary>
public class EnableObjectsWithTag : MonoBehaviour
{
    public string tagNameForDisabling;

    public void EnableObjectsWithTagMethod(string tagName)
    {
        foreach (GameObject tagged in GameObject.FindGameObjectsWithTag(tagName))
            tagged.SetActive(false);
    }
}
