using UnityEngine;

/// <summary>
/// Marks a road tile object on the global map; RacingActivate turns off every tile but the chosen road.
/// </summary>
public class RuleTile : MonoBehaviour
{
}
