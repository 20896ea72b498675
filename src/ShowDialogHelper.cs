using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Put on a dialog panel: while any such panel is active, IsPanelShowingNow is true.
/// </summary>
public class ShowDialogHelper : MonoBehaviour
{
    private static readonly HashSet<ShowDialogHelper> _shown = new HashSet<ShowDialogHelper>();

    public static bool IsPanelShowingNow => _shown.Count > 0;

    private void OnEnable() => _shown.Add(this);

    private void OnDisable() => _shown.Remove(this);
}
