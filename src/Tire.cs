/// <summary>
/// The tire fitted to the current car.
/// </summary>
public class Tire
{
}
