using System;
using System.Collections.Generic;

/// <summary>
/// The saved form of a WorldModel (JsonUtility-friendly: fields, lists and arrays only).
/// </summary>
[Serializable]
public class WorldModelConfiguration
{
    public int coins;
    public int jumpTokens;
    public bool isFirstSession;
    public bool needShowPushWindow = true;
    public string curWorldMapKey;
    public List<WorldLocationData> worldMaps = new List<WorldLocationData>();
    public List<string> purchased = new List<string>();
    public WorldProperty worldProperty = new WorldProperty();
    // GlobalMap.fullRoadNames as parallel arrays of dots and their roads.
    public string[] roadDots = new string[0];
    public string[] roadNames = new string[0];
    public Characteristics characteristics = new Characteristics();

    public WorldModelConfiguration() { }

    public WorldModelConfiguration(WorldModel model)
    {
        model.WriteTo(this);
    }
}
