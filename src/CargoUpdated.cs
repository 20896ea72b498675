/// <summary>
/// Signal fired on the SignalBus whenever a spawned cargo changes its state.
/// </summary>
public class CargoUpdated
{
    public CargoInGame Cargo;
}
