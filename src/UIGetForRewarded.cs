/*
 * Offers a reward for watching a rewarded ad, limited to a set number of views before a restore
 * timer runs. The view count and the timer start time are kept in the stats service as strings and
 * reloaded, so the count is read back from stats rather than held only on this component. Awake
 * reads the location number from the parent's name and computes the expiry. GetForRewarded checks
 * ad availability and plays the ad; on completion it raises GetReward, increments the count and
 * stores a new time. A "uirewarded" console command shortens the timer.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.telrovex.debug;
using Zenject;

public partial class UIGetForRewarded : MonoBehaviour
{
	[Inject]
	private IAds _ads;

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private IDebugConsole _console;

	[Inject]
	private IWindowManager _windowManager;

	[Inject]
	private INetworkManager _network;

	[SerializeField]
	private RewardedAdsPlacement _placementName;

	[SerializeField]
	private int _maxAdsToShow;

	[SerializeField]
	private int _minutesToRestore;

	[SerializeField]
	private Button _getForRewadedBtn;

	[SerializeField]
	private Text _timerText;

	[SerializeField]
	private Text _counterText;

	[SerializeField]
	private GameObject[] _contentToShowWithoutTimer;

	[SerializeField]
	private GameObject[] _contentToShowWithTimer;

	[SerializeField]
	private GameObject _grayBackground;

	[SerializeField]
	private UnityEvent GetReward;

	[SerializeField]
	private UnityEvent CheckIfAvaliable;

	private int _adsShown;

	/// <summary>
	/// Divides the restore minutes. It is 1 in normal play and 60 after the debug command.
	/// </summary>
	private int _timerMultiplier;

	private string _locationNumber;

	private bool _isAvaliable;

	private DateTime _timerStartedAt;

	private DateTime _timerExpiresAt;

	private Coroutine _viewTimerCoroutine;

	private const int BASE_MULTIPLIER = 1;

	private const int DEBUG_MULTIPLIER = 60;

	/// <summary>
	/// Setting the flag raises CheckIfAvaliable and swaps the timer and non-timer content to match.
	/// </summary>
	public bool IsAvaliable
	{
		get
		{
			return this._isAvaliable;
		}
		set
		{
			this._isAvaliable = value;
			this.CheckIfAvaliable.Invoke();
			this.ShowTimer(value);
		}
	}

	private int AdsShown
	{
		get
		{
			return this._adsShown;
		}
		// Every assignment writes the count back to stats and refreshes the counter text, such as
		// "2/3". The button is disabled only when the count equals the maximum exactly.
		set
		{
			this._adsShown = value;
			this._stats.AdsEarningCarShown = value.ToString();
			this._counterText.text = this._adsShown.ToString() + "/" + this._maxAdsToShow.ToString();
			if (this._adsShown == this._maxAdsToShow)
			{
				this._getForRewadedBtn.interactable = false;
			}
		}
	}

	private void Awake()
	{
		this.IsAvaliable = false;
		this._timerMultiplier = 1;
		this._console.OnCommand += this.OnConsoleCommand;
		string text = base.transform.parent.name;
		string[] array = text.Split(new char[]
		{
			'_'
		});
		// The parent must be named with an underscore, as in "Location_2", which gives "2".
		// Without one the index throws.
		this._locationNumber = array[1];
		this.UpdateExpireDate();
		if (this._timerText == null)
		{
			this._timerText = base.GetComponentInChildren<Text>();
		}
	}

	private void OnDestroy()
	{
		if (this._console != null)
		{
			this._console.OnCommand -= this.OnConsoleCommand;
		}
	}

	private void OnConsoleCommand(CommandModel cmd)
	{
		if (cmd == null)
		{
			return;
		}
		foreach (string text in System.Linq.Enumerable.Prepend(cmd.Parameters, cmd.Name))
		{
			if (text == "uirewarded")
			{
				this._timerMultiplier = ((this._timerMultiplier != 1) ? 1 : 60);
				if (this._viewTimerCoroutine != null)
				{
					base.StopCoroutine(this._viewTimerCoroutine);
					this._viewTimerCoroutine = null;
				}
				this.UpdateExpireDate();
			}
		}
	}

	private void OnEnable()
	{
		this.AdsShown = int.Parse(this._stats.AdsEarningCarShown);
		if (this._counterText != null)
		{
			this._counterText.text = this._adsShown.ToString() + "/" + this._maxAdsToShow.ToString();
		}
		if (this._adsShown == this._maxAdsToShow)
		{
			DateTime currentTime = ((INetworkTime)this._network).CurrentTime;
			// The stored time string is parsed as a TimeSpan, and its whole seconds are passed to
			// DateUti.I2T. Once network time passes that point, a maxed-out count resets to zero.
			DateTime dateTime = DateUti.I2T((int)TimeSpan.Parse(this._stats.GetAdsReward).TotalSeconds);
			if (currentTime > dateTime)
			{
				this.AdsShown = 0;
				this.UpdateExpireDate();
			}
		}
	}

	private void OnDisable()
	{
		this._getForRewadedBtn.interactable = true;
		IEnumerator enumerator = base.transform.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				Transform transform = (Transform)obj;
				// Only icon packs and the children with these names stay active. Every other
				// direct child is deactivated.
				if (transform.GetComponent<UIIconPack>() != null || transform.name == "Brand_Logo" || transform.name == "Timer_Text" || transform.name == "Rewarded_Text" || transform.name == "Provamp")
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
		}
		finally
		{
			IDisposable disposable;
			if ((disposable = (enumerator as IDisposable)) != null)
			{
				disposable.Dispose();
			}
		}
	}

	private void UpdateExpireDate()
	{
		string getAdsReward = this._stats.GetAdsReward;
		double totalSeconds = TimeSpan.Parse(getAdsReward).TotalSeconds;
		this._timerStartedAt = DateUti.I2T((int)totalSeconds);
		// With 30 restore minutes the timer lasts 30 minutes, or 30 seconds when the multiplier is
		// 60.
		this._timerExpiresAt = this._timerStartedAt.AddMinutes((double)this._minutesToRestore / (double)this._timerMultiplier);
		if (this._locationNumber != null)
		{
			int savedAdsShown = int.Parse(this._stats.AdsEarningCarShown);
			// While the timer runs, the saved count is restored and a single ViewTimer coroutine
			// is restarted. Once the timer has expired, the count resets to zero.
			if (DateTime.Now < this._timerExpiresAt)
			{
				this.AdsShown = savedAdsShown;
				if (this.AdsShown == this._maxAdsToShow)
				{
					this._getForRewadedBtn.interactable = false;
				}
				if (this._viewTimerCoroutine != null)
				{
					base.StopCoroutine(this._viewTimerCoroutine);
				}
				this._viewTimerCoroutine = base.StartCoroutine(this.ViewTimer());
			}
			else
			{
				this.AdsShown = 0;
			}
		}
	}

	public void GetForRewarded()
	{
		IAds ads = this._ads;
		ValueTuple<string, string> placement = new ValueTuple<string, string>("UI", this._placementName.ToString());
		ads.CheckRewardedAvailability(placement, delegate(bool r)
		{
			this.IsAvaliable = r;
		});
		if (!this.IsAvaliable)
		{
			// The wait time comes from RewardWaiting, so 125 seconds left shows as "Try again in
			// 2m 5s".
			TimeSpan timeLeft = DateUti.I2T((int)TimeSpan.Parse(this._stats.RewardWaiting).TotalSeconds) - DateTime.Now;
			this._windowManager.ShowPopUpAcceptOnly(string.Format("Try again in {0}m {1}s", timeLeft.Minutes, timeLeft.Seconds));
			return;
		}
		this._ads.EarnReward((RewardedAdsSource.UI, this._placementName), delegate
		{
			this.GetReward.Invoke();
			this.AdsShown = this._adsShown + 1;
			// Only the time of day ten minutes ahead is stored, and UpdateExpireDate and OnEnable
			// later parse it back.
			DateTime tm = DateTime.Now.AddMinutes(10.0);
			this._stats.GetAdsReward = tm.TimeOfDay.ToString();
			base.StartCoroutine(this.ViewTimer());
		});
	}

	private void ShowTimer(bool show)
	{
		foreach (GameObject gameObject in this._contentToShowWithTimer)
		{
			gameObject.SetActive(show);
		}
		foreach (GameObject gameObject2 in this._contentToShowWithoutTimer)
		{
			gameObject2.SetActive(!show);
		}
	}
}
