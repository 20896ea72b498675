using System;

/// <summary>
/// Rewards gathered for one reward screen, added up per currency.
/// </summary>
public class RewardsController
{
    public int Coins { get; set; }
    public int JumpTokens { get; set; }

    public void GetReward(ResourceType type, int count)
    {
        if (type == ResourceType.Coin) Coins += count;
        else JumpTokens += count;
    }

    // Reward configs name the currency as text ("Coin", "JumpToken").
    public void GetReward(string type, int count) => GetReward((ResourceType)Enum.Parse(typeof(ResourceType), type, true), count);
}
