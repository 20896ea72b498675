/*
 * Static string fields that name the session start, time and end events.
 */
using UnityEngine;

public static class StatsEventName
{
    public static string SESSION_START;
    public static string SESSION_TIME;
    public static string SESSION_END;
}
