using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// The list can be replaced through the setter, so a reference held earlier may no longer be the
/// current list.
/// </summary>
[Token(Token = "0x200005F")]
public interface ICargosInGameProvider
{
    [Token(Token = "0x17000042")]
    List<GameObject> CargosInGame
    {
        [Token(Token = "0x60002C6")]
        get;
        
        [Token(Token = "0x60002C7")]
        set;
    }
    
    [Token(Token = "0x14000004")]
    event Action OnInGameCargosChange;
    
    [Token(Token = "0x60002CA")]
    void ImportCargo(Collider2D collision);

    /// <summary>
    /// Every cargo spawned in the game, with its state.
    /// </summary>
    List<CargoInGame> SpawnedCargos { get; }

    CargoTask CurrentTask { get; }

    /// <summary>
    /// The prices paid for cargos.
    /// </summary>
    List<CargoImportPrice> CargoImportPrice { get; }
}
