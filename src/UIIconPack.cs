using UnityEngine;

/// <summary>
/// Marker component; UIGetForRewarded keeps children that carry it active when disabled.
/// </summary>
public class UIIconPack : MonoBehaviour
{
    /// <summary>
    /// Shows the child icon of this name and hides the others.
    /// </summary>
    public void ShowIcon(string iconName)
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(child.name == iconName);
    }
}
