using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Values saved in PlayerPrefs under fixed keys; filed rewards are amounts kept as one ';'-separated string.
/// </summary>
public static class SavedManager
{
    public const string FiledRewards = "SavedManager.FiledRewards";

    // The rewards filed while the player was away, or null when none are saved.
    public static int[] LoadFiledReward()
    {
        if (!PlayerPrefs.HasKey(FiledRewards))
        {
            return null;
        }
        return PlayerPrefs.GetString(FiledRewards, "")
            .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(s => int.TryParse(s, out var v) ? v : 0)
            .ToArray();
    }

    public static void Clear(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
