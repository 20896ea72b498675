using System;
using System.Collections.Generic;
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

    // The bonus buttons on the panel, and what each one adds to the bonus when opened (by index).
    public Button[] bonusButton;
    [SerializeField] private int[] _bonusRewards;
    private readonly HashSet<int> _clickedButtons = new HashSet<int>();

    /// <summary>
    /// Opens the panel afresh: reward reset and every bonus button closed again.
    /// </summary>
    public void TryToShow()
    {
        _clickedButtons.Clear();
        foreach (var button in bonusButton)
        {
            button.interactable = true;
        }
        ResetReward();
        gameObject.SetActive(true);
        OpenBonusPanel();
    }

    /// <summary>
    /// Opens a bonus button: its reward is added to the bonus and the claim button is updated. A button opens once.
    /// </summary>
    public void ClickSetBonus(Button button)
    {
        int index = Array.IndexOf(bonusButton, button);
        if (!_clickedButtons.Add(index))
        {
            return;
        }
        button.interactable = false;
        _tempBonus += _bonusRewards[index];
        _bonusText.text = string.Format("{0}", Locale.GetLocaleStringByType(WordKey.KEY_MUSIC_BUTTON_MONEY)) + (int)_tempBonus;
        ClaimBonus();
    }

    /// <summary>
    /// Index of the first bonus button not opened yet (the last one when all are open).
    /// </summary>
    public int NotClickButton()
    {
        for (int i = 0; i < bonusButton.Length; i++)
        {
            if (!_clickedButtons.Contains(i))
            {
                return i;
            }
        }
        return bonusButton.Length - 1;
    }

    /// <summary>
    /// Shows the reward on offer, the next bonus button's; the BonusButton ad sets that bonus, which doubles the claim.
    /// Dismissing closes the panel.
    /// </summary>
    public void OpenBonusPanel()
    {
        ButtonAction = () => gameObject.SetActive(false);
        ClaimBonus();
        curRewardMoney = _bonusRewards[NotClickButton()];
        _bonusText.text = string.Format("{0}", Locale.GetLocaleStringByType(WordKey.KEY_MUSIC_BUTTON_MONEY)) + curRewardMoney;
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

        // Paid once: the reward is cleared as the panel closes.
        OnDismissBonusClick();
    }

    public void OnDismissBonusClick()
    {
        // Dismissing clears the reward, so a later claim pays 0 until the bonus is set again.
        ButtonAction();
        ResetReward();
    }
}
