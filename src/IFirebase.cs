/// <summary>
/// Values the game reads from its online config service.
/// </summary>
public interface IFirebase
{
    bool WasWheelMenuBeenShowCompletely();
}
