using UnityEngine;

/// <summary>
/// Picks which of a pair of prefab variants to show.
/// </summary>
public static class PromoShowHelper
{
    // The first variant is preferred; the second stands in when the first does not ship.
    public static GameObject ShowItem(GameObject first, GameObject second) => first != null ? first : second;
}
