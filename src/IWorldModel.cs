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
}
