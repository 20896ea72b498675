using System;

/// <summary>
/// Game-wide events that tasks check against; CheckEvents tells every listener that one happened.
/// </summary>
public static class Statics
{
    public static event Action<TaskEvents> EventChecked;

    public static void CheckEvents(TaskEvents taskEvent)
    {
        EventChecked?.Invoke(taskEvent);
    }
}

public enum TaskEvents
{
    HasEarned,
}
