/*
 * Contract for managing cargo objects: a name-to-GameObject map, the cargo states held in
 * trailers, and calls that clear all cargos or append an array of cargo GameObjects.
 */
using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200003A")]
public interface ICargoControl
{
    [Token(Token = "0x17000034")]
    Dictionary<string, GameObject> NameToCargoMap
    {
        [Token(Token = "0x60001D4")]
        get;
    }
    
    /// <summary>
    /// The cargo states loaded in trailers.
    /// </summary>
    List<CargoState> CargosTrailerState { get; }

    [Token(Token = "0x60001D5")]
    void ClearCargos();
    
    [Token(Token = "0x60001D6")]
    void AppendCargos(GameObject[] cargosToAppend);
}
