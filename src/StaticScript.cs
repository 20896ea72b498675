/*
 * Holds game-wide static state and thin wrappers over PlayerPrefs. The Get, Set, Has and Delete
 * helpers pass straight through to PlayerPrefs, so their values persist through Unity's own
 * storage. savedData is a process-wide list that ExtractSaveInCloud only empties. StartGame
 * triggers a vibration when sound is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public static class StaticScript
{
    public enum ImportFactoryType
    {
        importOreFactory,
        importStandartFactory
    }

    public enum ExportFactoryType
    {
        oreFactory,
        beamFactory,
        standartFactory
    }

    public static bool wheelSimulate = false;

    public static DateTime lastCloudSaveTime;

    public static List<string[]> savedData = new List<string[]>();

    public static bool GameEnabled;

    public static void ExtractSaveInCloud()
    {
        savedData.Clear();
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    /// <summary>
    /// A missing key yields the PlayerPrefs default, 0 here and in GetFloat.
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void StartGame()
    {
        // A missing soundIndex reads as 1, so vibration happens until the key is set to something
        // else.
        if (PlayerPrefs.GetInt("soundIndex", 1) == 1)
            GooglePlayVibration.VibratorTime(100);
    }
}
