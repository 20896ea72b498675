/// <summary>
/// Cargo carried open (loose on the body); it counts toward the body's mass by its weight like any cargo.
/// </summary>
public class CargoStateForOpenCharge : CargoState
{
}
