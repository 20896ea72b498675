using UnityEngine;

/// <summary>
/// A cargo item that goes to factories: its kind, which standard cargo it is, whether it came off
/// an IE carrier and whether it is on its way into a factory.
/// </summary>
public class CargoItem : MonoBehaviour
{
    public enum CargoType
    {
        standart
    }

    public CargoType cargoType;

    /// <summary>
    /// Which standard cargo this is; a factory takes the one matching its buildType.
    /// </summary>
    public int standartCargoType;

    public bool IE;

    public bool isMovingToFactory;

    public CargoControl cargoControl;
}
