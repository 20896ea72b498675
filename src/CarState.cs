using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Repository of truck charasteristics, includes dynamic params calcualtions
/// </summary>
public class CarState : MonoBehaviour
{
    /// <summary>
    /// description in dealership menu
    /// </summary>
    public string description;
    /// <summary>
    /// initial fuel in tank
    /// </summary>
    public float fuelStandart;
    /// <summary>
    /// fuel consumption per second
    /// </summary>
    public float fuelConsumption;
    /// <summary>
    /// Break power
    /// </summary>
    public float breakTorque;
    /// <summary>
    /// Break power by rolling
    /// </summary>
    public float neutralTorque;

    /// <summary>
    /// Maximum speed of the truck
    /// </summary>
    public int maxSpeed;
    /// <summary>
    /// RPM limit before shifting to next gear
    /// </summary>
    public int maxRPM;
    /// <summary>
    /// Max fuel
    /// </summary>
    public float maxFuel;
    /// <summary>
    /// price of truck
    /// </summary>
    public int price;
    /// <summary>
    /// Uptradeable torque gears initial params
    /// </summary>
    public float[] gearTorqueStandart;
    /// <summary>
    /// Uptradeable speed gears initial params
    /// </summary>
    public float[] gearSpeedStandart;

    /// <summary>
    /// Uptradeable torque gears upgraded params
    /// </summary>
    public List<float> gearTorque;
    /// <summary>
    /// Uptradeable speed gears upgraded params
    /// </summary>
    public List<float> gearSpeed;
    /// <summary>
    /// number of torque upgrade
    /// </summary>
    public int torqueLvl;
    /// <summary>
    /// number of speed upgrade
    /// </summary>
    public int speedLvl;
    /// <summary>
    /// number of fuel tank upgrade
    /// </summary>
    public int fuelLvl;
    /// <summary>
    /// interpolated value of % of upgraded params from standart ones
    /// </summary>
    private float lvlPercentIncrease;

    /// <summary>
    /// number of wheels drive
    /// </summary>
    public int wheelDrive;
    /// <summary>
    /// sets all wheels to drive or only biggest ones. Affects ground gripping
    /// </summary>
    public bool fullWheelDrive;
    /// <summary>
    /// camera size
    /// </summary>
    public float camSize;
    /// <summary>
    /// Is torque up 4x,6x,8x, or 10x etc (false is regular, true if tripple trump. (Arc and jak)
    /// </summary>
    public bool tahEvenUneven;
    /// <summary>
    /// Speed up, 2x/4x (False), 3x/6x to inf (True)
    /// </summary>
    public bool speedEvenUneven;
    /// <summary>
    /// Size of wheels, meters (2, 2.5, 3 or 3.5)
    /// </summary>
    public float wheelSize;
    /// <summary>
    /// Leaderboard ID for cup race mode
    /// </summary>
    public string leaderboard;

    /// <summary>
    /// Meant to set lvlPercentIncrease from the upgrade levels. The body is empty, so the field
    /// keeps its default of zero and the gear lists stay as they are.
    /// </summary>
    public void SetLvlPercentIncrease()
    {
    }
}
