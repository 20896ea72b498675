using System;
using UnityEngine;
using Zenject;

/// <summary>
/// Keeps the coins and jump tokens a newly bought subscription grants (PlayerPrefs, so a restart
/// before activation loses nothing) and pays them out on ActivateBonuses: the coins to the balance,
/// the tokens as the main jump tokens, which count while the subscription is active.
/// </summary>
public class SubscriptionBonusService : ISubscriptionBonusService
{
    private const string PENDING_COINS_KEY = "sub_bonus_pending_coins";
    private const string PENDING_TOKENS_KEY = "sub_bonus_pending_tokens";

    [Inject] private IWorldModel _worldModel;
    [Inject] private ITruckerStats _stats;

    public int PendingCoins => PlayerPrefs.GetInt(PENDING_COINS_KEY, 0);

    public int PendingTokens => PlayerPrefs.GetInt(PENDING_TOKENS_KEY, 0);

    public void GetNewSubBonus(Nullable<PromoActionConfig> subscriptionConfig)
    {
        if (!subscriptionConfig.HasValue) return;

        PlayerPrefs.SetInt(PENDING_COINS_KEY, PendingCoins + subscriptionConfig.Value.coins);
        PlayerPrefs.SetInt(PENDING_TOKENS_KEY, PendingTokens + subscriptionConfig.Value.tokens);
    }

    public void ActivateBonuses()
    {
        var coins = PendingCoins;
        var tokens = PendingTokens;

        PlayerPrefs.SetInt(PENDING_COINS_KEY, 0);
        PlayerPrefs.SetInt(PENDING_TOKENS_KEY, 0);

        if (coins > 0) _worldModel.AddCoins(coins);
        if (tokens > 0) _stats.MainJumpTokens += tokens;
    }
}
