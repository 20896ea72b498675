using System;
using UnityEngine;
#if UNITY_IOS
using UnityEngine.iOS;
#endif
using Zenject;
using Random = UnityEngine.Random;

public class NotificationAskWindow : MonoBehaviour
{
    [Inject] private ITruckerStats _stats;
    [Inject] private IWorldModel _worldModel;

    void Start()
    {
        DateTime currTime = DateTime.Now;
        TimeSpan interval = currTime - _stats.DateWakeUpPushMessage;

        LocalAnalytics.LogEvent(LocalAnalytics.Event.Notification_ask_push_app_new, ("elapsed_sec", interval), ("lvl", _worldModel.Progress),
            ("type", LocalAnalytics.NotificationAskPushApp.system));
    }

    public void OnClickYes()
    {
        _worldModel.NeedShowPushWindow = false;
        LocalAnalytics.LogEvent(LocalAnalytics.Event.Notification_ask_push_app_new, ("type", LocalAnalytics.NotificationAskPushApp.custom_ok), ("lvl", _worldModel.Progress));

        RegisterForNotifications();
        Close();
    }

    public void OnClickNo()
    {
        LocalAnalytics.LogEvent(LocalAnalytics.Event.Notification_ask_push_app_new, ("type", LocalAnalytics.NotificationAskPushApp.custom_cancel), ("lvl", _worldModel.Progress));
        Close();
    }

    private void Close()
    {
        var uiManager = GetComponentInParent<IUIBase>();

        Destroy(gameObject);

        uiManager.windowManager.CloseAllCatchUI(true, false);
    }

    void RegisterForNotifications()
    {
        #if UNITY_IOS || UNITY_VISIONOS
        NotificationCenter.ScheduleNotification(new NotificationServices.LocalNotificationData
        {
            title = "3H8O8dGZMV63JdB7kYTrbE2ZH9cRynUjN3_R52",
            message = "gl9r63je9btSAw6qF3ikk0Sum9_w9F1rgzvrs1",
            categoryIdentifier = "a2b9823t62si277",
            triggerType = 0,
            triggerIntervalInSeconds = 86400*2,
            triggerTime = DateTime.Now
        });

        NotificationCenter.ScheduleNotification(new NotificationServices.LocalNotificationData
        {
            title = "3H8O8dGZMV63JdB7kYTrbE2ZH9cRynUjN3_R52",
            message = "dz8XQ1WWxGEsLIG36qYPgooXVcAz6NL0l_fi16",
            categoryIdentifier = "a2b9823t62si277",
            triggerType = 0,
            triggerIntervalInSeconds = 86400 * 5,
            triggerTime = DateTime.Now
        });

        NotificationCenter.ScheduleNotification(new NotificationServices.LocalNotificationData
        {
            title = "3H8O8dGZMV63JdB7kYTrbE2ZH9cRynUjN3_R52",
            message = "72c1Q5Dt3qiUlXiNJ77QiNFYGmd7WULb_zWku6",
            categoryIdentifier = "a2b9823t62si277",
            triggerType = 0,
            triggerIntervalInSeconds = 86400 * 10,
            triggerTime = DateTime.Now
        });

        NotificationCenter.ScheduleNotification(new NotificationServices.LocalNotificationData
        {
            title = "3H8O8dGZMV63JdB7kYTrbE2ZH9cRynUjN3_R52",
            message = "bmKSgpa6zJqm1ATn072r7v0Ln0xlI8hvSps8f4",
            categoryIdentifier = "a2b9823t62si277",
            triggerType = 0,
            triggerIntervalInSeconds = 86400 * 15,
            triggerTime = DateTime.Now
        });
        #else
        // Android: the answer is kept and the reward channel registered.
        NotificationsManager.NotificationSaveAnswer();
        NotificationsManager.NotificationsSendAuth();
        #endif
    }

    
}
