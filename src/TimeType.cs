/// <summary>
/// Which clock a time is read from: Game is the device clock the game runs on.
/// </summary>
public enum TimeType
{
    Game,
}
