using System.Linq;
using Firebase.Analytics;

/// <summary>
/// The game's analytics events, sent to Firebase Analytics with their named values.
/// </summary>
public static class LocalAnalytics
{
    /// <summary>
    /// Member names are sent as event names, so renaming a member renames the event.
    /// </summary>
    public enum Event
    {
        loot_box_close_application,
        m_offer_show_fuel,
        m_offer_fuel_cancelled,
        m_offer_jump_cancelled,
        crate_pressed_shop,
        Notification_ask_push_app_new,
    }

    public enum NotificationAskPushApp
    {
        system,
        custom_ok,
        custom_cancel,
    }

    public static void LogEvent(Event e, params (string name, object value)[] parameters)
    {
        FirebaseAnalytics.LogEvent(e.ToString(), parameters.Select(ToParameter).ToArray());
    }

    /// <summary>
    /// int, long and bool are sent as integers (true is 1), float and double as doubles, anything
    /// else as text; null becomes "".
    /// </summary>
    private static Parameter ToParameter((string name, object value) p) => p.value switch
    {
        int or long or bool => new Parameter(p.name, System.Convert.ToInt64(p.value)),
        float or double => new Parameter(p.name, System.Convert.ToDouble(p.value)),
        _ => new Parameter(p.name, p.value?.ToString() ?? string.Empty),
    };
}
