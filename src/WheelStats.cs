/// <summary>
/// Tyre state: the current pressure and which tyres are owned (the GameData flags a purchase sets).
/// </summary>
public class WheelStats
{
    public float pressure;

    public bool IsWheelObtained(string tireID)
    {
        return new GameData().Get(tireID);
    }
}
