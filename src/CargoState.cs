using UnityEngine;
using Zenject;

/// <summary>
/// Cargo state object includes carrying and driving logic
/// </summary>
public class CargoState : MonoBehaviour
{
    /// <summary>
    /// Price of 1 ton of cargo
    /// </summary>
    public int price;
    /// <summary>
    /// Damage parameter
    /// </summary>
    public int mass;
    /// <summary>
    /// number of cargo needed for tasks
    /// </summary>
    public int[] taskCargoCount;

    /// <summary>
    /// Runs once before the first frame; the body is empty, so price, mass and taskCargoCount keep
    /// their Inspector values.
    /// </summary>
    private void Start()
    {
    }
}
