using UnityEngine;

/// <summary>
/// Marks a landmark button on the global map; GlobalMap wires its Button to show the map.
/// </summary>
public class Landmark : MonoBehaviour
{
}
