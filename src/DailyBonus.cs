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

    /// <summary>
    /// Empty body: game is not assigned here and stays null.
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    /// Entry point for showing the daily bonus when a game starts. Empty body.
    /// </summary>
    public void StartGame()
    {
    }

    /// <summary>
    /// Handler for debug console commands. Empty body, so no command has any effect.
    /// </summary>
    private void OnConsoleCommand(CommandModel cmd)
    {
    }

    /// <summary>
    /// Compares login time to decide the current day. Empty body, so curDay and curReward stay
    /// zero.
    /// </summary>
    public void CheckTime()
    {
    }

    /// <summary>
    /// Empty body: dailyPanel is not shown.
    /// </summary>
    public void OpenDailyBonusPanel()
    {
    }

    /// <summary>
    /// Grants curReward. Empty body, so nothing is paid out.
    /// </summary>
    public void GetReward()
    {
    }

    /// <summary>
    /// Empty body: the day slots are not tinted with the disabled color.
    /// </summary>
    public void StartDay()
    {
    }
}
