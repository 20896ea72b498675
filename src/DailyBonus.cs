using System;
using System.Globalization;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Consecutive login rewards provider system
/// </summary>
public class DailyBonus : MonoBehaviour
{
    /// <summary>
    /// player params
    /// </summary>
    [Inject]
    private ITruckerStats _stats;
    /// <summary>
    /// debug console
    /// </summary>
    [Inject]
    private IDebugConsole _console;
    /// <summary>
    /// Main
    /// </summary>
    private Game game;
    /// <summary>
    /// color of unavailable days
    /// </summary>
    public Color disabled;
    /// <summary>
    /// all day slots of the panel
    /// </summary>
    public Transform[] allDay;
    /// <summary>
    /// daily bonus panel
    /// </summary>
    public GameObject dailyPanel;
    /// <summary>
    /// current day
    /// </summary>
    private int curDay;
    /// <summary>
    /// current reward
    /// </summary>
    private int curReward;

    // The last day paid (its index in allDay) and its date, kept between starts.
    private const string DAY_KEY = "DailyBonus.Day";
    private const string DATE_KEY = "DailyBonus.Date";

    private void Awake()
    {
        game = FindObjectOfType<Game>();
    }

    /// <summary>
    /// Entry point for showing the daily bonus when a game starts: the panel opens when a day's reward is due.
    /// </summary>
    public void StartGame()
    {
        CheckTime();
        if (curReward > 0)
        {
            OpenDailyBonusPanel();
        }
    }

    /// <summary>
    /// Handler for debug console commands. Empty body, so no command has any effect.
    /// </summary>
    private void OnConsoleCommand(CommandModel cmd)
    {
    }

    /// <summary>
    /// Compares the last paid date with today: nothing is due on the same date; the next day follows on the next
    /// date, and the first day again after the last one or after a missed date. The reward is shown on its slot.
    /// </summary>
    public void CheckTime()
    {
        curReward = 0;
        var today = DateTime.Now.Date;
        var last = DateTime.TryParse(PlayerPrefs.GetString(DATE_KEY), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;
        if (last == today)
        {
            return;
        }
        curDay = last == today.AddDays(-1) ? (PlayerPrefs.GetInt(DAY_KEY) + 1) % allDay.Length : 0;
        curReward = int.Parse(allDay[curDay].GetComponentInChildren<Text>(true).text);
    }

    public void OpenDailyBonusPanel()
    {
        StartDay();
        dailyPanel.SetActive(true);
    }

    /// <summary>
    /// Grants curReward once, saves the day as paid and closes the panel; the notifications then announce the next.
    /// </summary>
    public void GetReward()
    {
        if (curReward == 0)
        {
            return;
        }
        _stats.Money += curReward;
        _stats.GetDailyBonus(curDay + 1, curReward);
        PlayerPrefs.SetInt(DAY_KEY, curDay);
        PlayerPrefs.SetString(DATE_KEY, DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        curReward = 0;
        dailyPanel.SetActive(false);
        FindObjectOfType<NotificationsManager>()?.AskInDailyRewards();
    }

    /// <summary>
    /// Tints every day slot but the current one with the disabled color.
    /// </summary>
    public void StartDay()
    {
        for (int i = 0; i < allDay.Length; i++)
        {
            allDay[i].GetComponent<Image>().color = i == curDay ? Color.white : disabled;
        }
    }
}
