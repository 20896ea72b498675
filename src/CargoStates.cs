/// <summary>
/// Where a spawned cargo is: not out yet, placed on the map, or picked up by the truck.
/// </summary>
public enum CargoStates
{
    None,
    OnMap,
    Picked
}
