using Zenject;

/// <summary>
/// Gives code that is not injected the game's container; the installer sets it.
/// </summary>
public static class ServiceLocator
{
    public static DiContainer Container { get; set; }
}
