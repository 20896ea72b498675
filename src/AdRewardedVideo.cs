using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop slot that gives tokens for a rewarded video: a wait countdown and the "watch" part.
/// </summary>
public class AdRewardedVideo : MonoBehaviour
{
    public TimerSwitch _waitPurchaseTSwitch;
    public TimerSwitch _myPurchaseTSwitch;
    // Jump tokens the watched ad grants (ShopWindow.AddTokenForADReward).
    public int tokens = 1;

    /// <summary>
    /// Counts down to a time saved under a key, shown as h:mm:ss; switches itself off at zero.
    /// </summary>
    public class TimerSwitch : MonoBehaviour
    {
        [SerializeField] private Text _text;
        private string _key;

        public void MCountdown(float seconds, string key)
        {
            _key = key;
            PlayerPrefs.SetString(key, DateTime.UtcNow.AddSeconds(seconds).Ticks.ToString());
            gameObject.SetActive(true);
        }

        private void Update()
        {
            if (_key == null) return;
            var left = new DateTime(long.Parse(PlayerPrefs.GetString(_key, "0"))) - DateTime.UtcNow;
            if (_text != null) _text.text = left > TimeSpan.Zero ? (int)left.TotalHours + left.ToString(@"\:mm\:ss") : string.Empty;
            if (left <= TimeSpan.Zero) gameObject.SetActive(false);
        }
    }
}
