using System;
using System.Collections.Generic;

/// <summary>
/// The world's saved state as the global map and tutorial read it: landmarks, roads and tutorial step.
/// </summary>
[Serializable]
public class WorldProperty
{
    public GlobalMapProperty GlobalMap = new GlobalMapProperty();
    public TutorialProperty Tutorial = new TutorialProperty();
    public string[] LandMarks = new string[0];
    // Per landmark (same index as LandMarks): 255 when visited / available.
    public int[] VisitedLandMarks = new int[0];
    public int[] AvailableLandMarks = new int[0];
}

[Serializable]
public class GlobalMapProperty
{
    // Dots of the chosen route joined by '-'.
    public string FullRoadName = string.Empty;
    // Per dot: the roads leaving it, joined by ','. Kept in WorldModelConfiguration as two arrays.
    [NonSerialized]
    public Dictionary<string, string> fullRoadNames = new Dictionary<string, string>();
    public int UserOnRoad;
    public bool BackToTakeATruck;
    public bool HelpPartInCrane;
    public int ShinyPartCount;
    public int[] FactoryLandMarkCount = new int[2];
    // Dots whose "in garage" option is checked.
    public DotChecks Garage = new DotChecks();

    /// <summary>
    /// The dot of the current route where the player is: the current world location when it lies on the route, else the route's start.
    /// </summary>
    public string GetCurrentDot(ITruckerStats stats, IWorldModel worldModel)
    {
        var dots = FullRoadName.Split('-');
        var location = worldModel?.CurWorldMapKey;
        return !string.IsNullOrEmpty(location) && Array.IndexOf(dots, location) >= 0 ? location : dots[0];
    }
}

[Serializable]
public class DotChecks
{
    public List<string> checkedDots = new List<string>();

    public bool GetCheckToBool(string dot) => checkedDots.Contains(dot);
}

[Serializable]
public class TutorialProperty
{
    // The step value that marks the global map tutorial as finished.
    public const string COMPLETE = "TUTOR_COMPLETE";

    public string GlobalMapTutorial = string.Empty;

    public bool IsComplete => GlobalMapTutorial == COMPLETE;
}

/// <summary>
/// A world location (a map dot) with its maps; currentMapIndex picks the map the player is on.
/// </summary>
[Serializable]
public class WorldLocationData
{
    public string id;
    public MapData[] maps = new MapData[0];
    public int currentMapIndex;

    public MapData CurrentMap => currentMapIndex >= 0 && currentMapIndex < maps.Length ? maps[currentMapIndex] : null;
}

[Serializable]
public class MapData
{
    public string key;
    public LevelConfig config = new LevelConfig();
}

[Serializable]
public class LevelConfig
{
    public bool isTank;
    public bool driverBehindTheWheel = true;
    public bool isSand;
}
