using System;
using System.Collections;
using System.IO;
using Unity.Notifications.Android;
using UnityEngine;
using Zenject;

public class NotificationsManager : MonoBehaviour
{
    public static Action<int, int> SendPushForReward = (a, b) => { };
    public static Action NotificationAskWindowShow = () => { };
    public static Action NotificationsSendAuth = () => { };
    public static Action NotificationSaveAnswer = () => { };

    [SerializeField]
    private GameObject notificationAskWindow;
    private static readonly string _gameName = Application.identifier;
    private static readonly string _savedRegisterNotifications = _gameName + "_SavedRegisterNotifications";

    [SerializeField]
    private GameObject notificationRewardWindow;

    private static readonly string _keyPushRewardText = "keyPushRewardText";
    private static readonly string _rewardChannel = "channel_id1";
    private static readonly string _pushDataRewards = "rewards";

    private static readonly int normalIOSTimeIntervalForPushReward = 111600;
    private static readonly int normalAndroidTimeIntervalForPushReward = 111600000;

    private static readonly int testIOSTimeIntervalForPushReward = 60;
    private static readonly int testAndroidTimeIntervalForPushReward = 60000;

    private static readonly string _keyPushRewardFlag = "_KeyPushRewardFlag";
    private static readonly string _keyPushIDReward = "_KeyPushIDReward";
    private IEnumerator _currentEnumForGetPushes;

    AndroidNotificationChannel androidNotificationChannel;
    AndroidNotificationCenter.NotificationReceivedCallback receivedCallback;

    [Inject]
    private ITruckerStats _stats;
    [Inject]
    private ILocalizationProvider _localization;
    [Inject]
    private com.telrovex.debug.IDebugConsole _console;
    [Inject]
    private IWorldModel _worldModel;

    private enum PushData
    {
        Rewards = 0,
        Other = 1
    }

    private void Awake()
    {
        // The static entry points reach this manager; the console's commands reach it too.
        SendPushForReward = SendPushReward;
        NotificationAskWindowShow = ShowNotificationAskWindow;
        NotificationsSendAuth = RequestAuth;
        NotificationSaveAnswer = SaveRegisterNotifications;
        _console.OnCommand += OnConsoleCommand;
    }

    private void OnDestroy()
    {
        _console.OnCommand -= OnConsoleCommand;
        AndroidNotificationCenter.OnNotificationReceived -= receivedCallback;
    }

    private void Start()
    {
        if (_stats.CurrentDay < 69)
        {
            return;
        }

        RequestAuth();
    }

    private void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
                Debug.LogError("[NMErr] paused");
            #if UNITY_ANDROID && !UNITY_EDITOR
                Debug.LogError("[NMErr] android");
            #else
                Debug.LogError("[NMErr] ios");
            #endif
            if (_stats.CurrentDay < 69)
            {
                Debug.LogError("[NMErr] too early");
                return;
            }
            else if (IsRegisteredForNotifications())
            {
                Debug.LogError("[NMErr] hadRegNotify");
                return;
            }
            else if (_currentEnumForGetPushes != null)
            {
                Debug.LogError("[NMErr] isRunningGetLastPush");
                return;
            }
            Debug.LogError("[NMErr] start");
            _currentEnumForGetPushes = GetLastPushesAfterOnFocus();
            StartCoroutine(_currentEnumForGetPushes);
        }
    }

    public void AskInDailyRewards()
    {
        SetWaitingPushReward(true);
        SetPushIDWaiting(0);

        // The next reward is announced by a push (times in seconds); a player not asked yet is asked for notifications.
        if (_worldModel.NeedShowPushWindow)
        {
            ShowNotificationAskWindow();
        }
        SendPushReward(normalIOSTimeIntervalForPushReward, normalIOSTimeIntervalForPushReward);
    }

    private void ShowNotificationAskWindow()
    {
        WindowManager.Instance.ShowWindow(notificationAskWindow);
    }

    private void SaveRegisterNotifications()
    {
        PlayerPrefs.SetInt(_savedRegisterNotifications, 1);
    }

    private void RequestAuth()
    {
        CreateNotificationChannel();

        receivedCallback = new AndroidNotificationCenter.NotificationReceivedCallback(AndroidNotificationReceivedCallback);
        AndroidNotificationCenter.OnNotificationReceived += receivedCallback;
    }

    private void SendPushReward(int timeInterval, int fireTime)
    {
        var notification = BuildRewardPushAndroid(timeInterval, fireTime);
        CreateNotificationChannel();
        SendPushAndroid(notification);
    }

    private void GetLastPush()
    {
        StartCoroutine(GetLastPushesAfterOnFocus());
    }

    private void ClearPushes()
    {
        AndroidNotificationCenter.CancelAllDisplayedNotifications();
        AndroidNotificationCenter.CancelAllNotifications();

        AndroidNotificationCenter.DeleteNotificationChannel("channel_id1");
    }

    private void HandlePushData(PushData pushData)
    {
        switch (pushData)
        {
            case PushData.Rewards:
                AndroidGetLastNotificationIntent();
                break;
            case PushData.Other:
                Debug.LogError("{@}PushData: Other");
                break;

            default:
                break;
        }

    }

    private void CreateNotificationChannel()
    {
        androidNotificationChannel = new AndroidNotificationChannel()
        {
            Id = _rewardChannel,
            Name = "Default Channel",
            Importance = Importance.Default,
            Description = "Generic notifications"
        };

        AndroidNotificationCenter.RegisterNotificationChannel(androidNotificationChannel);
    }

    private void SendPushAndroid(AndroidNotification notification)
    {
#if (UNITY_ANDROID && !UNITY_EDITOR)
        AndroidNotificationCenter.SendNotification(notification, androidNotificationChannel.Id);
#endif
    }

    private AndroidNotification BuildRewardPushAndroid(int timeInterval, int fireTime)
    {
        ClearPushes();

        var currentTime = DateTime.Now;

        var fireDate = currentTime;
        fireDate = fireDate.AddSeconds(Math.Min(
            normalIOSTimeIntervalForPushReward, fireTime));

        if (fireDate < currentTime)
        {
            Debug.LogError("Time[Error] fire" + fireDate.ToString() + " < " + currentTime.ToString() + " now");
            return new AndroidNotification();
        }

        string title = _localization.GetLocalization("s_push-1-title");

        string description = _localization.GetLocalization("s_push-1-text");

        switch (_stats.Character)
        {
            case 0:
                title = _localization.GetLocalization("s_push-1-title-EN");
                description = _localization.GetLocalization("s_push-1-text-EN");
                break;

            case 1:
                title = _localization.GetLocalization("s_push-1-title-TH");
                description = _localization.GetLocalization("s_push-1-text-TH");
                break;

            default:
                break;
        }

        var notification = new AndroidNotification();
        notification.Title = title;
        notification.Text = description;
        notification.FireTime = fireDate;
        notification.RepeatInterval = TimeSpan.FromSeconds(timeInterval);

        notification.Number = 1;
        notification.ShowTimestamp = true;

        return notification;
    }

    private void AndroidNotificationReceivedCallback(AndroidNotificationIntentData data)
    {
        var Title = data.Notification.Title;
        var Text = data.Notification.Text;

        Debug.LogError(Title + "->: " + Text);

        if (IsRewardPush(Title))
        {
            HandlePushData(PushData.Rewards);
        }
        else
        {
            HandlePushData(PushData.Other);
        }
    }

    private void AndroidGetLastNotificationIntent()
    {
        AndroidNotificationIntentData data = AndroidNotificationCenter.GetLastNotificationIntent();

        if (data != null)
        {
            HandleAndroidRespondedNotification(data);
        }
        else
        {
            Debug.LogError("{@}Notification Center: No notification");
        }
    }

    private void HandleAndroidRespondedNotification(AndroidNotificationIntentData data)
    {
        AndroidNotification notification = data.Notification;

        string title = notification.Title;

        Debug.LogError("{@}Notification Center Title: " + title);

        HandleAndroidPushByType(IsRewardPush(notification.Title) ? PushData.Rewards : PushData.Other);
    }

    // A reward push is known by the title that BuildRewardPushAndroid gives it, in each of its forms.
    private bool IsRewardPush(string title)
    {
        return title == _localization.GetLocalization("s_push-1-title") || title == _localization.GetLocalization("s_push-1-title-EN")
            || title == _localization.GetLocalization("s_push-1-title-TH");
    }

    private void HandleAndroidPushByType(PushData pushData)
    {
        // A reward push the player opened shows the reward window.
        if (pushData == PushData.Rewards)
        {
            WindowManager.Instance.ShowWindow(notificationRewardWindow);
            return;
        }
        HandlePushData(pushData);
    }

    private void OnConsoleCommand(com.telrovex.debug.CommandModel cmd)
    {
#if UNITY_ANDROID
        switch (cmd.Name)
        {
            case "npush":
                Debug.LogError(_console.GetActualLog());

                var info = _console.GetActualLog().Split(':')[1];

                AndroidNotificationIntentData data = AndroidNotificationCenter.GetLastNotificationIntent();
                if (data != null)
                {
                    System.IO.File.WriteAllText(
                        Path.Combine(Application.persistentDataPath, _keyPushRewardText),
                        DateTime.Now.ToShortTimeString() + "{" + info + "} : " +
                        "[" + data.Notification.Title + "] " +
                        data.Notification.Text + " =CMD )"
                    );

                    return;
                }
                else
                {
                    System.IO.File.WriteAllText(
                        Path.Combine(Application.persistentDataPath, _keyPushRewardText),
                        DateTime.Now.ToShortTimeString() + "{" + info + "} : " + "broken {{" + " =CMD (("
                    );

                    return;
                }

            default:
                break;
        }
#endif
    }

    private IEnumerator GetLastPushesAfterOnFocus()
    {
        yield return new WaitForSecondsRealtime(2);

        var reward = SavedManager.LoadFiledReward();

        if (reward != null)
        {
            if (reward.Length > 0)
            {
                Debug.LogError("Save {available} rewards[" + reward.Length + "] -> removed");
                SavedManager.Clear(SavedManager.FiledRewards);
                EventManager.OnRewardFromElapsedChanged?.Invoke();
            }
        }

#if (UNITY_ANDROID && !UNITY_EDITOR)
        AndroidNotificationIntentData data = null;
        bool loaded = false;

        Debug.LogError("[NMErr] coro load");
        try {
        Debug.LogError("[NMErr] coro start");
            data = AndroidNotificationCenter.GetLastNotificationIntent();
            
        Debug.LogError("[NMErr] coro last notify");
            if (data != null)
            {
        Debug.LogError("[NMErr] coro isnot null");
                var lastPushPath = Path.Combine(Application.persistentDataPath, _keyPushRewardText);
                var lastPush = File.Exists(lastPushPath) ? File.ReadAllText(lastPushPath) : string.Empty;
                Debug.LogError("[NMErr] coro new alert onresume");
                if (lastPush.NotIn(DateTime.Now.ToShortTimeString()))
                {
        Debug.LogError("[NMErr] coro old alert onresume");
                }
            }

            if (data == null || (data != null && data.Notification.Text.IsNullOrEmpty()))
            {
        Debug.LogError("[NMErr] coro is null");
            }

            loaded = true;
        }
        catch (Exception ex)
        {
            Debug.LogError("Print Ex [" + ex.Message + "]");
        }

        if (!loaded)
        {
            _currentEnumForGetPushes = null;

            yield break;
        }

        if (data != null)
        {
            File.WriteAllText(
                Path.Combine(Application.persistentDataPath, _keyPushIDReward),
                data.Notification.Text
            );

            HandleAndroidRespondedNotification(data);

            ClearPushes();
            SetPushIDWaiting(65535);

            _currentEnumForGetPushes = null;

            yield break;
        }
        else
        {
            File.WriteAllText(
                Path.Combine(Application.persistentDataPath, _keyPushRewardText),
                DateTime.Now.ToShortTimeString() + " : " + "null report"
            );

        }
#endif
        yield return null;
        _currentEnumForGetPushes = null;
    }

    private static bool IsRegisteredForNotifications()
    {
        return PlayerPrefs.HasKey(_savedRegisterNotifications);
    }

    private void SetWaitingPushReward(bool value)
    {
        PlayerPrefs.SetInt(_keyPushRewardFlag, value ? 1 : 0);
    }

    private bool IsWaitingPushReward()
    {
        return PlayerPrefs.GetInt(_keyPushRewardFlag) == 1;
    }

    private void SetPushIDWaiting(int value)
    {
        PlayerPrefs.SetInt(_keyPushIDReward, value);
    }

    private int GetPushIDWaiting()
    {
        Debug.LogError("Load push ID...");
        return PlayerPrefs.GetInt(_keyPushIDReward);
    }

}
