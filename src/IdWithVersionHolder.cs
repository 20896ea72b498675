using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Скрипт на тексте версии бандла и id бандла. По нажатию копирует id бандла
/// в clipboard
/// </summary>
public class IdWithVersionHolder : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Text idWithVersion;

    public void OnPointerClick(PointerEventData eventData)
    {
        DotnetCore.unityHelpers.CopyToClipboard(GetBundleID());
    }

    private string GetBundleID()
    {
        // Text is "identifier v.version"; the same string is shown and copied, so the clipboard
        // holds the version too.
        return Application.identifier + " v." + Application.version;
    }

    private void Start()
    {
        // With an empty identifier the label keeps its design-time text, but tapping still copies.
        if (!string.IsNullOrEmpty(Application.identifier))
        {
            idWithVersion.text = GetBundleID();
        }
    }
}
