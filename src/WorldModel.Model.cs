using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The world model's state beyond the balances: world maps, purchases, the map and tutorial property, and its
/// save (JSON under Application.persistentDataPath) and load.
/// </summary>
public partial class WorldModel
{
    // States reached at a resting point of play; switching to one saves the model.
    public static readonly HashSet<GameState> SaveGameStates = new HashSet<GameState>
    {
        GameState.Garage, GameState.Map, GameState.Factory, GameState.Paused
    };

    // Resources path of the starting world (a WorldModelConfiguration in JSON), used when the project ships one.
    public const string DEFAULT_MODEL_RESOURCE = "Data/world_model";

    private readonly SaveSystem _saveSystem = new SaveSystem();
    private readonly ITruckerStats _statistics;
    private Characteristics _characteristics = new Characteristics();
    private WorldProperty _worldProperty = new WorldProperty();
    private readonly List<string> _purchased = new List<string>();

    public Dictionary<string, WorldLocationData> WorldMaps { get; } = new Dictionary<string, WorldLocationData>();

    // The world location (map dot) the player is at.
    public string CurWorldMapKey { get; set; }

    // The cargo map key when the model was last saved in this session: a new session has none, so each
    // body restores the load saved for its map.
    public string LastCargoMapKey { get; private set; }

    public bool NeedShowPushWindow { get; set; } = true;

    /// <summary>
    /// A new world (first session), started from the shipped starting world when there is one. Money flows are
    /// reported to statistics.
    /// </summary>
    public WorldModel(ITruckerStats statistics) : this(statistics, LoadDefault())
    {
        IsFirstSession = true;
    }

    private WorldModel(ITruckerStats statistics, WorldModelConfiguration configuration)
    {
        _statistics = statistics;
        if (configuration != null)
            ReadFrom(configuration);
    }

    /// <summary>
    /// The model saved by SaveModel, or null when there is no save.
    /// </summary>
    public static WorldModel Load(ITruckerStats statistics)
    {
        var saved = new SaveSystem().LoadJsonFromSystem<WorldModelConfiguration>();
        return saved == null ? null : new WorldModel(statistics, saved);
    }

    private static WorldModelConfiguration LoadDefault()
    {
        var asset = Resources.Load<TextAsset>(DEFAULT_MODEL_RESOURCE);
        return asset == null ? null : JsonUtility.FromJson<WorldModelConfiguration>(asset.text);
    }

    public WorldProperty GetWorldProperty() => _worldProperty;

    public bool IsPurchased(string id) => _purchased.Contains(id);

    public void SetPurchased(string id)
    {
        if (!_purchased.Contains(id))
            _purchased.Add(id);
    }

    public void AddReward(Reward reward)
    {
        if (reward == null)
            return;
        AddCoins(reward.countCoin);
        AddJumpTokens(reward.countJumpToken);
    }

    public Scenes CurScene => Enum.TryParse(SceneManager.GetActiveScene().name, out Scenes scene) ? scene : Scenes.Game;

    public WorldLocationData GetWorldLocationData()
    {
        return CurWorldMapKey != null && WorldMaps.TryGetValue(CurWorldMapKey, out var location) ? location : null;
    }

    public string CurCargoMapKey => GetWorldLocationData()?.CurrentMap?.key;

    // The current map's settings; a location without maps plays with the default settings.
    public LevelConfig CurLevelConfig => GetWorldLocationData()?.CurrentMap?.config ?? new LevelConfig();

    public bool IsSandArea => CurLevelConfig.isSand;

    // The player's level: how many landmarks were visited.
    public int Progress => _worldProperty.VisitedLandMarks.Count(v => v == 255);

    public DateTime TimeForAllData(TimeType type) => DateTime.Now;

    /// <summary>
    /// Runs after a save: once the global map tutorial is complete the first session is over.
    /// </summary>
    private void CheckTutorialComplete()
    {
        if (IsFirstSession && _worldProperty.Tutorial.IsComplete)
            IsFirstSession = false;
    }

    internal void WriteTo(WorldModelConfiguration c)
    {
        LastCargoMapKey = CurCargoMapKey;
        c.coins = coins;
        c.jumpTokens = jumpTokens;
        c.isFirstSession = IsFirstSession;
        c.needShowPushWindow = NeedShowPushWindow;
        c.curWorldMapKey = CurWorldMapKey;
        c.worldMaps = WorldMaps.Values.ToList();
        c.purchased = new List<string>(_purchased);
        c.worldProperty = _worldProperty;
        c.roadDots = _worldProperty.GlobalMap.fullRoadNames.Keys.ToArray();
        c.roadNames = _worldProperty.GlobalMap.fullRoadNames.Values.ToArray();
        c.characteristics = _characteristics;
    }

    private void ReadFrom(WorldModelConfiguration c)
    {
        coins = c.coins;
        jumpTokens = c.jumpTokens;
        IsFirstSession = c.isFirstSession;
        NeedShowPushWindow = c.needShowPushWindow;
        CurWorldMapKey = c.curWorldMapKey;
        WorldMaps.Clear();
        foreach (var location in c.worldMaps ?? new List<WorldLocationData>())
            WorldMaps[location.id] = location;
        _purchased.Clear();
        _purchased.AddRange(c.purchased ?? new List<string>());
        _worldProperty = c.worldProperty ?? new WorldProperty();
        _worldProperty.GlobalMap.fullRoadNames = new Dictionary<string, string>();
        for (int i = 0; i < Math.Min(c.roadDots?.Length ?? 0, c.roadNames?.Length ?? 0); i++)
            _worldProperty.GlobalMap.fullRoadNames[c.roadDots[i]] = c.roadNames[i];
        _characteristics = c.characteristics ?? new Characteristics();
    }
}
