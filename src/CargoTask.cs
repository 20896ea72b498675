using System.Collections.Generic;

/// <summary>
/// The cargo task in progress: the spawned cargos it carries. DropAllCargo takes them all out of
/// the game (state None) and empties the task.
/// </summary>
public class CargoTask
{
    public readonly List<CargoInGame> Cargos = new List<CargoInGame>();

    public void DropAllCargo()
    {
        foreach (var cargo in Cargos)
        {
            if (cargo != null)
            {
                cargo.State = CargoStates.None;
            }
        }

        Cargos.Clear();
    }
}
