using System;
using System.Collections;
using UnityEngine;

public partial class UIGetForRewarded
{
	// Counts down to the end of the restore time on _timerText; when it ends the ads count starts over.
	private IEnumerator ViewTimer()
	{
		// Re-read the stored start, so a reward earned just now counts from its own time.
		this._timerStartedAt = DateUti.I2T((int)TimeSpan.Parse(this._stats.GetAdsReward).TotalSeconds);
		this._timerExpiresAt = this._timerStartedAt.AddMinutes((double)this._minutesToRestore / (double)this._timerMultiplier);
		// The time the player waits for; GetForRewarded shows what is left of it.
		this._stats.RewardWaiting = this._timerExpiresAt.TimeOfDay.ToString();
		while (DateTime.Now < this._timerExpiresAt)
		{
			TimeSpan left = this._timerExpiresAt - DateTime.Now;
			if (this._timerText != null)
			{
				this._timerText.text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
			}
			yield return new WaitForSeconds(1f);
		}
		if (this._timerText != null)
		{
			this._timerText.text = string.Empty;
		}
		this.AdsShown = 0;
		this._getForRewadedBtn.interactable = true;
	}
}
