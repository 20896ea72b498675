using UnityEngine;

/// <summary>
/// Spends the player's money; sits beside the ITruckerStats component that holds the balance.
/// </summary>
public class MoneyStat : MonoBehaviour
{
    /// <summary>
    /// Takes the amount only when the balance covers it.
    /// </summary>
    public bool SpendMoney(int amount)
    {
        ITruckerStats stats = GetComponent<ITruckerStats>();
        if (stats == null || stats.Money < amount)
            return false;
        stats.Money -= amount;
        return true;
    }
}
