/// <summary>
/// Settings that differ per platform build; checkFactoryStart marks that a factory is being built,
/// so the warehouse checks wait.
/// </summary>
public class PlatformSpecific
{
    public static PlatformSpecific Instance { get; } = new PlatformSpecific();

    public bool checkFactoryStart;
}
