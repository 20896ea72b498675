using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Map button whose behaviour depends on the tutorial, stats events and world state. The map range
/// constants are kept as strings.
/// </summary>
public class UIMapButton : MonoBehaviour
{
	private void Awake()
	{
		_stats.OnEventFired += StatsOnEventFired;
		GetComponent<Button>().onClick.AddListener(OnButtonClick);
	}

	private void OnDestroy()
	{
		_stats.OnEventFired -= StatsOnEventFired;
	}

	private void OnWorldStateChanged(GameState state)
	{
	}

	// The map hides this button when it opens; it comes back when the map is closed.
	private void StatsOnEventFired(string eventName, Dictionary<string, object> parameters)
	{
		if (eventName == TruckerStatKeys.MAP_CLOSED)
			gameObject.SetActive(true);
	}

	private void OnButtonClick()
	{
		_map.MapOpenAndClosed(true);
	}

	[Inject]
	private ITutorial _tutorial;

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private IWorldModel _worldModel;

	[SerializeField]
	private GlobalMap _map;

	[SerializeField]
	private RacingControl _racing;

	/// <summary>
	/// When set, the next world-state change is skipped once instead of being handled.
	/// </summary>
	private bool _skipNextStateChange;

	private const string SHOWN_TUTOR = "mapLearning";

	private const string MAP_FROM = "15";

	private const string MAP_TO = "26";
}
