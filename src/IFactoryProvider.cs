using Il2CppDummyDll;
using UnityEngine;

/// <summary>
/// CurrentFactory is read-only here; SetFactoryAfterOpenMap is this contract's only way to change
/// it.
/// </summary>
[Token(Token = "0x2000062")]
public interface IFactoryProvider
{
    [Token(Token = "0x17000044")]
    Factory CurrentFactory
    {
        [Token(Token = "0x60002D0")]
        get;
    }
    
    [Token(Token = "0x60002D1")]
    void SetFactoryAfterOpenMap(Factory factory);

    /// <summary>
    /// The mining (warehouse) with this ID, or null when there is none.
    /// </summary>
    Mining Get(string id);

    /// <summary>
    /// Adds a mining (warehouse) with this ID and name and returns it.
    /// </summary>
    Mining Add(string id, string name);

    /// <summary>
    /// The factory with this ID at the given world location, or null.
    /// </summary>
    Factory Get(string locationId, string factoryId);

    FactoryBuildings<T> FactoryOf<T>() where T : Object;
}
