/*
 * Sends the typed promocode to a server as a GET request and reads the reply. The reply is either
 * a marker for a used or unknown code, or a list of amount/kind pairs. Each pair adds coins or
 * jump tokens to the player's stats, and then a reward window opens. Error messages hide
 * themselves after three seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using com.dalrenia.utils;

public class PromocodeWindow : WindowBase
{
    // The promocode server is a setting (env var PROMOCODE_URI, else PlayerPrefs "promocode_uri"), by
    // default on this machine; {0} is the code, {1} the test flag.
    public const string PROMOCODE_URI_KEY = "promocode_uri";
    private static string PROMOCODE_URI = "http://localhost:8080/index.php?r=api/promo&key={0}&test={1}";

    [Inject] private ILocalizationProvider _localization;
    [Inject] private IGlobalMessages _globalMessages;
    [Inject] private ITruckerStats _truckerStats;

    [SerializeField] private InputField _promocodeInput;
    [SerializeField] private Button _applyButton;
    [SerializeField] private GameObject _messageObject;
    [SerializeField] private Text _messageText;

    /// <summary>
    /// Holds the request, which reports back through OnResult or OnError.
    /// </summary>
    private SimpleGetRequest _request;
    private string _code;

    override protected void Init()
    {
        _applyButton.onClick.AddListener(OnApplyClick);

        _promocodeInput.onValueChanged.AddListener(OnValueChanged);

        _messageObject.SetActive(false);
        // Apply stays disabled until OnValueChanged sees some text.
        _applyButton.interactable = false;
    }

    private void OnApplyClick()
    {
        _code = _promocodeInput.text;
        if (string.IsNullOrEmpty(_code))
        {
            ShowErrorMessage(Consts.PROMOCODE_ERROR_WRONG, null);
            return;
        }

        // Clearing the field fires onValueChanged, which disables Apply until a new code is typed.
        _promocodeInput.text = "";

        // The environment variable takes precedence. Otherwise the PlayerPrefs value is used, and
        // failing that the default format string.
        string uri = Environment.GetEnvironmentVariable("PROMOCODE_URI") ?? PlayerPrefs.GetString(PROMOCODE_URI_KEY, PROMOCODE_URI);
        // The code is URL-escaped so characters such as spaces or '&' don't break the query. The
        // test flag is "1" only in a debug build running in the editor.
        string postData = string.Format(uri, 
            WWW.EscapeURL(_code),
            Application.isEditor && Debug.isDebugBuild ? "1" : "0");
        Debug.LogError(postData);
        _request = new SimpleGetRequest(postData, 10, OnResult, OnError);
    }

    private void OnResult(string data)
    {
        // The whole reply string is compared against the two markers. Any other reply is treated
        // as reward data.
        switch (data)
        {
            case Consts.PROMOCODE_REQUEST_HAS_USED:
                    ShowErrorMessage(Consts.PROMOCODE_ERROR_ALREADY_USED, Consts.PROMOCODE_HAS_USED_STAT);
                    break;

            case Consts.PROMOCODE_REQUEST_DOESNT_EXIST:
                    ShowErrorMessage(Consts.PROMOCODE_ERROR_WRONG, Consts.PROMOCODE_WRONG_STAT);
                    break;

            default:
                    // The tokens alternate between amount and kind. For example, ["100", MONEY,
                    // "2", JUMP_TOKENS] gives c = 100 and j = 2. Repeated kinds are summed, and an
                    // unrecognised kind is skipped.
                    string[] tokens = data.Split(Consts.DATA_SEPARATOR);

                    // The reward's coins and jump tokens, read by their kind.
                    int c = 0;
                    int j = 0;
                    for (int i = 0; i < tokens.Length; i += 2)
                    {
                        // Int32.Parse throws on a non-integer amount, which ends the handler after
                        // any earlier pairs have already been credited.
                        int number = Int32.Parse(tokens[i]);

                        switch (tokens[i + 1])
                        {
                            case Consts.MONEY:
                                    MessagesEvents.Instance.SendMoneyGiven(number, true);
                                    _truckerStats.AddMoney(number);
                                    c += number;
                                    break;

                            case Consts.JUMP_TOKENS:
                                    MessagesEvents.Instance.SendJumpTokenGiven(number);
                                    _truckerStats.AddJumpToken(number);
                                    j += number;
                                    break;
                        }
                    }

                    Transform tr = transform;
                    // The reward window is created under this window, and the totals are passed
                    // both to ShowPromocodeWindow and to PassParameters.
                    GameObject child = _globalMessages.ShowPromocodeWindow(tr, c, j);
                    PromocodeRewardWindow rewardWindow = child.GetComponent<PromocodeRewardWindow>();
                    rewardWindow.PassParameters(c, j);
                    break;
        }
    }

    private void OnError()
    {
        ShowErrorMessage(Consts.PROMOCODE_SERVER_ERROR, null);
    }

    private void OnValueChanged(string newValue)
    {
        _applyButton.interactable = !string.IsNullOrEmpty(newValue);
    }

    private IEnumerator HideMessageRoutine()
    {
        // Error messages stay visible for three seconds.
        yield return new WaitForSeconds(3);

        HideMessage();
    }

    private void ShowErrorMessage(string locKey, string statsReason)
    {
        _messageObject.SetActive(true);
        _messageText.text = _localization.GetLocalization(locKey);

        // Statistics event, if needed
        if (statsReason != null)
            FirebaseAnalyticsIntegration.StatsEventPromocodeWrong(Consts.GLOB.ACTIVE_GAME_SCENE, "Promocode: "+ statsReason);

        StartCoroutine(HideMessageRoutine());
    }

    private void HideMessage()
    {
        _messageObject.SetActive(false);
    }
}
