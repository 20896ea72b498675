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
    /// Set while the cargo is on a body or trailer; container is the cargo trigger holding it.
    /// </summary>
    public bool isTaken;
    public GameObject container;
    /// <summary>
    /// Weight counted into the carrying body's mass.
    /// </summary>
    public int weight;
    public bool inWater;
    public enModel curModel;

    /// <summary>
    /// Kinds of load a body carries (BodyControl.cargoState holds one).
    /// </summary>
    public const int Empty = 0, BulkCargo = 1, SandInBigBag = 2, SandInCans = 3, Planks = 4, GroundBagPartSand = 5,
        ScoopSandInBigBag = 6, BigBagWithBulkCargo = 7, FarmProducts_Vegetables = 8, PipesInMachine = 9, TubesInMachine = 10,
        HorsesInMachine = 11, PalletsInTruck = 12, Stones = 13, Ground = 14, LiquidInMachine = 15, Log = 16;

    /// <summary>
    /// typeA a single piece, typeB made of several pieces, typeC loose (released from a trailer).
    /// </summary>
    public enum enModel
    {
        typeA,
        typeB,
        typeC
    }

    /// <summary>
    /// Runs once before the first frame; the body is empty, so price, mass and taskCargoCount keep
    /// their Inspector values.
    /// </summary>
    private void Start()
    {
    }

    public void asComplex(bool complex)
    {
        curModel = complex ? enModel.typeB : enModel.typeA;
    }
}
