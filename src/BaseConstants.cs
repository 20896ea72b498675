/// <summary>
/// Constants shared by the game.
/// </summary>
public static class BaseConstants
{
    public const int SECONDS_IN_DAY = 24 * 60 * 60;
}
