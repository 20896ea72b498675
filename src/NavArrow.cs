using UnityEngine;

/// <summary>
/// Marks the navigation arrow under the player's car; the map and UI.NavArrow show and hide it.
/// </summary>
public class NavArrow : MonoBehaviour
{
}
