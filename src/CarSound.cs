using UnityEngine;

/// <summary>
/// controller for sounds collection of truck
/// </summary>
public class CarSound : MonoBehaviour
{
    /// <summary>
    /// Empty body: nothing is set up on start.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Empty body, so this component adds no per-frame cost or sound changes.
    /// </summary>
    private void Update()
    {
    }
}
