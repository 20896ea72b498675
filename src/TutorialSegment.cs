/// <summary>
/// Names of tutorial segments that code other than the tutorial asks about.
/// </summary>
public static class TutorialSegment
{
    public const string START_CAR_HUD = "startCarHud";
    public const string GAS_CAR = "gasCar";
    public const string TOKEN_CAR = "tokenCar";
}
