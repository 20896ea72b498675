using System;

/// <summary>
/// Game state and the coin and token balances.
/// </summary>
public interface IWorldModel
{
  event Action<GameState> OnStateChanged;

  event Action<ModelChangeType> OnModelChanged;

  bool IsFirstSession { get; set; }

  int Coins { get; }

  int JumpTokens { get; }

  void AddCoins(int count);

  /// <summary>
  /// Returns false and keeps the balance when funds are short.
  /// </summary>
  bool TryToWithdrawCoins(int count);

  void AddJumpTokens(int count);

  /// <summary>
  /// Returns false and keeps the balance when tokens are short.
  /// </summary>
  bool TryToWithdrawJumpTokens(int count);

  GameState PreviousState { get; }

  GameState CurrentState { get; }

  /// <summary>
  /// The current state becomes PreviousState before OnStateChanged fires.
  /// </summary>
  void SwitchState(GameState state);

  void SaveModel();

  WorldProperty GetWorldProperty();

  bool IsPurchased(string id);

  void SetPurchased(string id);

  /// <summary>
  /// Adds the reward's coins and jump tokens.
  /// </summary>
  void AddReward(Reward reward);

  Scenes CurScene { get; }

  /// <summary>
  /// The world location the player is at (CurWorldMapKey), or null.
  /// </summary>
  WorldLocationData GetWorldLocationData();

  System.Collections.Generic.Dictionary<string, WorldLocationData> WorldMaps { get; }

  string CurWorldMapKey { get; set; }

  string CurCargoMapKey { get; }

  /// <summary>
  /// CurCargoMapKey as it was at the last save in this session.
  /// </summary>
  string LastCargoMapKey { get; }

  LevelConfig CurLevelConfig { get; }

  bool IsSandArea { get; }

  /// <summary>
  /// The player's level: visited landmarks.
  /// </summary>
  int Progress { get; }

  bool NeedShowPushWindow { get; set; }

  DateTime TimeForAllData(TimeType type);
}
