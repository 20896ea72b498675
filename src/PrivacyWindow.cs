/*
 * Shows a privacy consent window and pauses the game until the player accepts. Acceptance is kept
 * under the PlayerPrefs key "privace", so the window reopens on each start until ClickPlay
 * succeeds.
 */
using UnityEngine;
using Cinemachine;

public partial class PrivacyWindow : MonoBehaviour
{
    [SerializeField] private GameObject _privacyWindow;
    [SerializeField] private GameObject _tick;
    [SerializeField] private ADS _ads;
    [SerializeField] private Game _game;
    [SerializeField] private GamePause _pause;

    void Start()
    {
        _privacyWindow.SetActive(false);

        // Any stored value other than 1, including a missing key (default 0), counts as not
        // accepted.
        bool hasAccept = PlayerPrefs.GetInt("privace", 0) == 1;
        if (hasAccept == false)
        {
            _privacyWindow.SetActive(true);
            _pause.On();
        }
    }

    public void ClickPlay()
    {
        // Play does nothing unless the tick object is showing, so nothing is saved and the window
        // stays open.
        if (_tick.activeSelf == false)
            return;

        PlayerPrefs.SetInt("privace", 1);
        PlayerPrefs.Save();

        _privacyWindow.SetActive(false);
        // Time.timeScale is set back to 1 so game time runs again once the window closes.
        Time.timeScale = 1;

        StartCoroutine(LoadGame());
    }

    public void ClickPrivacyPolicy()
    {
        PrivacyPolicy.OpenPrivacyPolicy();
    }

    public void ClickUserAgreement()
    {
        PrivacyPolicy.OpenUserAgreement();
    }
}
