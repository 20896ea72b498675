using System;

/// <summary>
/// Announces currency given to the player (by promocodes and the like) to whoever listens.
/// </summary>
public class MessagesEvents
{
    public static MessagesEvents Instance { get; } = new MessagesEvents();

    /// <summary>
    /// Amount, and whether it came as a gift rather than earned.
    /// </summary>
    public event Action<int, bool> MoneyGiven;
    public event Action<int> JumpTokenGiven;

    public void SendMoneyGiven(int amount, bool gift) => MoneyGiven?.Invoke(amount, gift);

    public void SendJumpTokenGiven(int amount) => JumpTokenGiven?.Invoke(amount);
}
