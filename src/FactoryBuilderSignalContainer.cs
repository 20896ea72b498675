using System;

/// <summary>
/// Relays CargoControl.FactoryBuilt as OnFactoryBuilt with the built factory's ID.
/// </summary>
public static class FactoryBuilderSignalContainer
{
    public static event Action<string> OnFactoryBuilt;

    static FactoryBuilderSignalContainer()
    {
        CargoControl.FactoryBuilt += FactoryBuilt;
    }

    public static void FactoryBuilt(string factoryId)
    {
        OnFactoryBuilt?.Invoke(factoryId);
    }
}
