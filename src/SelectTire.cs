using UnityEngine;

/// <summary>
/// Tyre chooser. The static values are the fitted tyre's, shared by every wheel: motor torque of
/// the wheel joints, the scale of wheel turn readings and the tyre pressure that widens a wheel.
/// </summary>
public class SelectTire : MonoBehaviour
{
    private const string CUR_TIRE_KEY = "curTire";

    public static float curEngineTorque = 1000f;
    public static float curWheelRPM = 1f;
    public static float curPressure;

    public TireFrictions curTireToChoose;

    /// <summary>
    /// The tyre fitted before comes back at the car's start.
    /// </summary>
    private void Start()
    {
        string saved = PlayerPrefs.GetString(CUR_TIRE_KEY, "");
        foreach (TireFrictions tire in FindObjectsOfType<TireFrictions>(true))
            if (tire.tireFrictions == saved)
            {
                curTireToChoose = tire;
                TireApply();
            }
    }

    /// <summary>
    /// Fits the chosen tyre: saves its name and puts its sprite on this car's wheels.
    /// </summary>
    public void TireApply()
    {
        if (!curTireToChoose)
            return;
        PlayerPrefs.SetString(CUR_TIRE_KEY, curTireToChoose.tireFrictions);
        foreach (Wheel wheel in GetComponentsInChildren<Wheel>(true))
            wheel.SetWheelAndDiskSprite(true, curTireToChoose.tireSprite);
    }
}
