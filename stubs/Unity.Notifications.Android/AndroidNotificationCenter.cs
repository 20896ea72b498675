// Stand-in for Unity's Android notifications package (no device here): channels and scheduled notifications kept in lists;
// NotificationShade plays the device's shade that the player opens a notification from.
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
        public int Id { get; }
        public string Channel { get; }
        public AndroidNotification Notification { get; }
        public AndroidNotificationIntentData(int id, string channel, AndroidNotification notification) { Id = id; Channel = channel; Notification = notification; }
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
        private static int _nextId = 1;

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Channels.RemoveAll(c => c.Id == channel.Id);
            Channels.Add(channel);
        }

        public static void DeleteNotificationChannel(string channelId) => Channels.RemoveAll(c => c.Id == channelId);

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            var data = new AndroidNotificationIntentData(_nextId++, channelId, notification);
            Scheduled.Add(data);
            return data.Id;
        }

        // Fires a scheduled notification while the app runs, as the device would at its FireTime.
        public static void Deliver(int id)
        {
            var data = Scheduled.Find(d => d.Id == id);
            if (data == null) return;
            Scheduled.Remove(data);
            Displayed.Add(data);
            OnNotificationReceived?.Invoke(data);
        }

        public static void CancelAllDisplayedNotifications() => Displayed.Clear();
        public static void CancelAllNotifications() { Scheduled.Clear(); Displayed.Clear(); }
        public static AndroidNotificationIntentData GetLastNotificationIntent() => LastIntent;
    }

    // The device's notification shade, played from the input: Open fires the newest scheduled notification and the
    // player taps it, so the running app hears it and was opened from it (its last intent).
    public class NotificationShade : UnityEngine.MonoBehaviour
    {
        public void Open()
        {
            var data = AndroidNotificationCenter.Scheduled.Count > 0 ? AndroidNotificationCenter.Scheduled[^1] : null;
            if (data == null)
            {
                UnityEngine.Debug.Log("Notification shade: no notification");
                return;
            }
            AndroidNotificationCenter.LastIntent = data;
            AndroidNotificationCenter.Deliver(data.Id);
        }
    }
}
