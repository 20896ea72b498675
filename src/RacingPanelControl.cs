using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Firebase.Analytics;
using StansAssets.Foundation.Patterns;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using StansAssets.Foundation.Extensions;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Zenject;

public class RacingPanelControl : MonoBehaviour
{
	[Inject]
	private ITruckerStats _stats;
	
	[Inject]
	private IWorldModel _worldModel;
	
	[Inject]
	private ILocalizationProvider _localization;

	[Inject]
	private ISubscriptionManager _subscriptionManager;

	public RacingControl racingControl;
	public GlobalMap globalMap;

	public UnityEngine.UI.Button startRacing;
	public Button startRacingADS;

	public Text ticket;
	public Text record;

	/// <summary>
	/// Icon, road and score objects are assigned in the inspector; lengths are not checked here.
	/// </summary>
	public GameObject[] racingIcons;
	public GameObject[] racingRoads;
	public GameObject[] topScores;

	public GameObject loading;

	/// <summary>
	/// Holds the current day's road identifier, kept between calls rather than recomputed.
	/// </summary>
	private string curDayRoad;

	/// <summary>
	/// Key is the ad manager's racing-meters key with the analytics meters postfix appended, built
	/// once per instance.
	/// </summary>
	private readonly string _racingMetersKey = AdMobAdManager.RACING_METERS_KEY + AnalyticsMaster.COUNT_METERS_POSTFIX;
	
	// The day of the last ticket spent: one ticket a day.
	private const string TICKET_DAY_KEY = "racing_ticket_day";

	private string Today => _worldModel.TimeForAllData(TimeType.Game).ToString("yyyy-MM-dd");

	public bool HasTicket => PlayerPrefs.GetString(TICKET_DAY_KEY, "") != Today;

	/// <summary>
	/// Shows the best `top` distances and the record.
	/// </summary>
	public void GetTopScores(int top)
	{
		var scores = racingControl.TopScores;
		for (var i = 0; i < topScores.Length; i++)
		{
			topScores[i].SetActive(i < top && i < scores.Count);
			if (topScores[i].activeSelf)
				topScores[i].GetComponent<Text>().text = $"{i + 1}. {scores[i]}";
		}
		record.text = racingControl.Record.ToString();
	}

	/// <summary>
	/// The day's road: one of the racing roads by the date, with its icon; the ticket shows whether today's is left.
	/// </summary>
	public void GetTime()
	{
		var index = _worldModel.TimeForAllData(TimeType.Game).DayOfYear % racingRoads.Length;
		curDayRoad = racingRoads[index].name;
		for (var i = 0; i < racingIcons.Length; i++)
			racingIcons[i].SetActive(i == index);
		ticket.text = HasTicket ? "1" : "0";
		startRacing.interactable = HasTicket;
	}

	/// <summary>
	/// Coroutine, so it must be started through StartCoroutine to run.
	/// </summary>
	private IEnumerator GetRequest(string url)
	{
		yield break;
	}

	/// <summary>
	/// Starts the race on the day's road, spending the day's ticket when ticket is set (none left: no race).
	/// </summary>
	public void StartCurDayRoad(bool ticket)
	{
		GetTime();
		if (ticket)
		{
			if (!HasTicket)
				return;
			PlayerPrefs.SetString(TICKET_DAY_KEY, Today);
		}
		globalMap.RacingActivate(System.Array.Find(racingRoads, road => road.name == curDayRoad));
		racingControl.StartRacing();
		GetTime();
	}

	/// <summary>
	/// Starts a race on the day's road (the ad's way, no ticket), or ends the running one at the plain payout.
	/// </summary>
	public void StartStopButton()
	{
		if (racingControl.Racing)
		{
			racingControl.RacingEnd(1);
			GetTopScores(topScores.Length);
		}
		else
			StartCurDayRoad(false);
	}
}
