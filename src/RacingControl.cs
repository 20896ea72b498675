using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

/// <summary>
/// A race along the day's road: Racing while it runs; RacingEnd pays for the metres driven (times the
/// multiplier) into the balance and keeps the best distances in PlayerPrefs.
/// </summary>
public class RacingControl : MonoBehaviour, IRacingEnd
{
    // The best distances in metres, best first, joined by ';'.
    public const string TOP_SCORES_KEY = "racing_top_scores";
    public const int TOP_SCORES_KEPT = 10;

    [Inject] private ITruckerStats _stats;
    [Inject] private IWorldModel _worldModel;

    public GameObject racingEndPanel;
    public float moneyPerMeter = 0.5f;

    private float _startX;
    private int _lastMeters;

    public bool Racing { get; private set; }

    public List<int> TopScores => PlayerPrefs.GetString(TOP_SCORES_KEY, "").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

    public int Record => TopScores.FirstOrDefault();

    /// <summary>
    /// Metres driven from the start line in the race running now, or in the last one.
    /// </summary>
    public int Meters => Racing ? Mathf.Max(0, Mathf.RoundToInt(CarX() - _startX)) : _lastMeters;

    private static float CarX() => CarControl.bodyControl != null ? CarControl.bodyControl.transform.position.x : 0f;

    public void StartRacing()
    {
        _startX = CarX();
        _lastMeters = 0;
        Racing = true;
        if (racingEndPanel != null)
            racingEndPanel.SetActive(false);
        _stats.RacingStart();
        _worldModel.SwitchState(GameState.Race);
    }

    public void RacingEnd(int moneyMultiplier)
    {
        if (!Racing)
            return;
        _lastMeters = Meters;
        Racing = false;
        var money = Mathf.RoundToInt(_lastMeters * moneyPerMeter) * moneyMultiplier;
        if (money > 0)
            _stats.Money += money;
        if (_lastMeters > 0)
            PlayerPrefs.SetString(TOP_SCORES_KEY, string.Join(";", TopScores.Append(_lastMeters).OrderByDescending(m => m).Take(TOP_SCORES_KEPT)));
        if (racingEndPanel != null)
            racingEndPanel.SetActive(true);
        _worldModel.SwitchState(GameState.Travel);
    }

    /// <summary>
    /// Leaves the race (the end panel closes) and loads the scene again.
    /// </summary>
    public void ReloadScene()
    {
        Racing = false;
        if (racingEndPanel != null)
            racingEndPanel.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
