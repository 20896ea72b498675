using System;
using System.Collections.Generic;

/// <summary>
/// Registry of save handlers: objects that need saving add a handler.
/// </summary>
public interface INeedSave
{
    private static readonly List<Action> _handlers = new List<Action>();

    public static void AddToSaveList(Action handler)
    {
        if (!_handlers.Contains(handler))
            _handlers.Add(handler);
    }

    /// <summary>
    /// Runs every handler: the game is being saved.
    /// </summary>
    public static void Save()
    {
        foreach (Action handler in _handlers.ToArray())
            handler();
    }

    /// <summary>
    /// Runs the handler one last time, then takes it off the list.
    /// </summary>
    public static void AddToSaveForceBeforeRemoveHandler(Action handler)
    {
        handler();
        _handlers.RemoveAll(h => h == handler);
    }
}
