/// <summary>
/// Context of the player's truck for UI that shows car figures.
/// </summary>
public class TruckerContextHelper
{
    public static TruckerContextHelper ContextHelper { get; } = new TruckerContextHelper();

    public Trucker ActiveTrucker { get; } = new Trucker();

    public class Trucker
    {
        public Gear CarGear { get; } = new Gear();
    }

    public class Gear
    {
        /// <summary>
        /// Configured speeds are in metres per second; the UI shows km/h.
        /// </summary>
        public float MaxSpeedKMTransform(float speed) => speed * 3.6f;
    }
}
