using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Shows the bonus reward and pays it, doubled when a bonus has been set.
/// </summary>
public class BonusPanel : MonoBehaviour {

    public static Action ButtonAction = () => { };
    [Inject] private ITruckerStats _stats;
    public int curRewardMoney;

    [SerializeField] private Text _bonusText;
    [SerializeField] private Text _claimButtonText;

    private float _tempBonus;

    public void OpenBonusPanel()
    {
    }

    public void ResetReward()
    {
        curRewardMoney = 0;
        _tempBonus = 0;
        _bonusText.text = string.Format("{0}", Locale.GetLocaleStringByType(WordKey.KEY_MUSIC_BUTTON_MONEY)) + "0"; // "MONEY + 0";
    }

    public int ClaimBonus()
    {
        if(_tempBonus == 0)
        {
            _claimButtonText.text = string.Format("{0}", Locale.GetLocaleStringByType(WordKey.KEY_MUSIC_BUTTON_CLAIM)); //"CLAIM";
        }
        else
        {
            _claimButtonText.text = string.Format("{0}", Locale.GetLocaleStringByType(WordKey.KEY_MUSIC_BUTTON_DOUBLE)); //"DOUBLE"
        }

        // The fractional part of the bonus is truncated by the int cast: 12.9 becomes 12.
        curRewardMoney = (int)_tempBonus;
        return curRewardMoney;
    }

    public void OnGetBonusClick()
    {
        var moneyRewarded = curRewardMoney;

        if (_tempBonus != 0)
        {
            // With a non-zero bonus the payout is doubled. Example: 15 pays 30.
            moneyRewarded *= 2;
        }

        EventManager.CompleteLevelUpdatePlayerInfo();

        _stats.Apply( new[] { new MoneyEarnedStatsChange( moneyRewarded ) } );
    }

    public void OnDismissBonusClick()
    {
        // Dismissing clears the reward, so a later claim pays 0 until the bonus is set again.
        ButtonAction();
        ResetReward();
    }
}
