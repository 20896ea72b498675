// Stand-in for Unity's Android notifications package (no device here): channels and scheduled notifications kept in lists.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance { Default = 3 }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public TimeSpan? RepeatInterval { get; set; }
        public int Number { get; set; }
        public bool ShowTimestamp { get; set; }
    }

    public class AndroidNotificationIntentData
    {
        public AndroidNotification Notification { get; }
    }

    public static class AndroidNotificationCenter
    {
        public delegate void NotificationReceivedCallback(AndroidNotificationIntentData data);
        public static event NotificationReceivedCallback OnNotificationReceived;

        public static readonly List<AndroidNotificationChannel> Channels = new List<AndroidNotificationChannel>();
        public static readonly List<AndroidNotificationIntentData> Scheduled = new List<AndroidNotificationIntentData>();
        public static readonly List<AndroidNotificationIntentData> Displayed = new List<AndroidNotificationIntentData>();
        // The notification the app was opened from; set by whoever plays the player's tap.
        public static AndroidNotificationIntentData LastIntent { get; set; }

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Channels.RemoveAll(c => c.Id == channel.Id);
            Channels.Add(channel);
        }

        public static void DeleteNotificationChannel(string channelId) => Channels.RemoveAll(c => c.Id == channelId);

        public static void CancelAllDisplayedNotifications() => Displayed.Clear();
        public static void CancelAllNotifications() { Scheduled.Clear(); Displayed.Clear(); }
        public static AndroidNotificationIntentData GetLastNotificationIntent() => LastIntent;
    }
}
