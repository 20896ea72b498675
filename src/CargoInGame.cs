using UnityEngine;
using Zenject;

/// <summary>
/// A cargo spawned in the game, known by its ID; ActivateImport puts it on the map at the place it
/// was brought to. Each change of State fires CargoUpdated on the game's SignalBus.
/// </summary>
public class CargoInGame : MonoBehaviour
{
    public string ID;

    private CargoStates _state;

    public CargoStates State
    {
        get => _state;
        set
        {
            if (_state == value) return;
            _state = value;
            (ServiceLocator.Container?.TryResolve<SignalBus>())?.TryFire(new CargoUpdated { Cargo = this });
        }
    }

    public void ActivateImport()
    {
        State = CargoStates.OnMap;
    }
}
