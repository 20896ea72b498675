using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

/// <summary>
/// A race along the day's road: Racing while it runs; RacingEnd pays for the metres driven (times the
/// multiplier) and keeps the best distance in PlayerPrefs.
/// </summary>
public class RacingControl : MonoBehaviour, IRacingEnd
{
    public const string RECORD_KEY = "racing_record";

    [Inject] private ITruckerStats _stats;

    public GameObject racingEndPanel;
    public float moneyPerMeter = 0.5f;

    private float _startX;
    private int _lastMeters;

    public bool Racing { get; private set; }

    public int Record => PlayerPrefs.GetInt(RECORD_KEY, 0);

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
    }

    public void RacingEnd(int moneyMultiplier)
    {
        if (!Racing)
            return;
        _lastMeters = Meters;
        Racing = false;
        var money = Mathf.RoundToInt(_lastMeters * moneyPerMeter) * moneyMultiplier;
        if (money > 0)
            _stats.AddMoney(money);
        if (_lastMeters > Record)
            PlayerPrefs.SetInt(RECORD_KEY, _lastMeters);
        if (racingEndPanel != null)
            racingEndPanel.SetActive(true);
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
