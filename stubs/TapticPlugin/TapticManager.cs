// Stand-in for the Taptic haptics plugin (no device here): each call is recorded.
using System.Collections.Generic;

namespace TapticPlugin
{
    public enum ImpactFeedback { Light, Medium, Heavy }
    public enum NotificationFeedback { Success, Warning, Error }

    public static class TapticManager
    {
        public static readonly List<string> Played = new List<string>();
        public static void Impact(ImpactFeedback feedback) => Played.Add("Impact " + feedback);
        public static void Notification(NotificationFeedback feedback) => Played.Add("Notification " + feedback);
        public static void Selection() => Played.Add("Selection");
    }
}
