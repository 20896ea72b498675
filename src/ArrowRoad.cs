using UnityEngine;

/// <summary>
/// A road arrow on the global map; fullArrowRoadName lists the full road names it points along, joined by ','.
/// </summary>
public class ArrowRoad : MonoBehaviour
{
    public string fullArrowRoadName;
}
