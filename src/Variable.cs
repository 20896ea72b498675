/*
 * Reads and writes PlayerPrefs entries through one method per value type, with the action argument
 * choosing between writing and reading. Int and Float store under the Keys member's name, so
 * renaming a member loses its saved value, while String takes its key as given.
 */
using EvbeVel.Settings;
using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs: Action.Get returns the saved value (value is the default),
/// Action.Save stores value and returns it.
/// </summary>
public static class Variable
{
    public enum Action
    {
        Get,
        Save
    }

    public static int Int(Keys key, int value = default, Action action = Action.Get)
    {
        if (action == Action.Save)
        {
            PlayerPrefs.SetInt(key.ToString(), value);
            return value;
        }

        // With no saved entry the passed value comes back, so Int(key) alone returns 0.
        return PlayerPrefs.GetInt(key.ToString(), value);
    }

    public static float Float(Keys key, float value = default, Action action = Action.Get)
    {
        if (action == Action.Save)
        {
            PlayerPrefs.SetFloat(key.ToString(), value);
            return value;
        }

        return PlayerPrefs.GetFloat(key.ToString(), value);
    }

    public static string String(string key, string value = "", Action action = Action.Get)
    {
        if (action == Action.Save)
        {
            PlayerPrefs.SetString(key, value);
            return value;
        }

        return PlayerPrefs.GetString(key, value);
    }
}
