using UnityEngine;

/// <summary>
/// Shows the delivery statistics; UpdateStat refreshes every Stat under it.
/// </summary>
public class StatManager : MonoBehaviour
{
    public void UpdateStat()
    {
        foreach (var stat in GetComponentsInChildren<Stat>(true))
        {
            stat.Refresh();
        }
    }
}
