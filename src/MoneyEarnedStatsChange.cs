/// <summary>
/// A change to the player's stats, applied by ITruckerStats.Apply.
/// </summary>
public interface IStatsChange
{
    void ApplyTo(ITruckerStats stats);
}

/// <summary>
/// Money the player earned: credited to the balance.
/// </summary>
public class MoneyEarnedStatsChange : IStatsChange
{
    public int Money { get; }

    public MoneyEarnedStatsChange(int money)
    {
        Money = money;
    }

    public void ApplyTo(ITruckerStats stats)
    {
        stats.Money += Money;
    }
}
