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
	
	public void GetTopScores(int top)
	{
	}

	public void GetTime()
	{
	}

	/// <summary>
	/// Coroutine, so it must be started through StartCoroutine to run.
	/// </summary>
	private IEnumerator GetRequest(string url)
	{
		yield break;
	}

	public void StartCurDayRoad(bool ticket)
	{
	}

	/// <summary>
	/// Starts a race, or ends the running one at the plain payout.
	/// </summary>
	public void StartStopButton()
	{
		if (racingControl.Racing)
			racingControl.RacingEnd(1);
		else
			racingControl.StartRacing();
	}
}
