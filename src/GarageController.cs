using UnityEngine;

/// <summary>
/// Present in the scene while the garage is used as a map dot: the map then reaches the garage by
/// jumping to the "Garage" dot.
/// </summary>
public class GarageController : MonoBehaviour
{
}
