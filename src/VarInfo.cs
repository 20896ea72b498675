using UnityEngine;

/// <summary>
/// Saved game variables shared across scenes.
/// </summary>
public class VarInfo
{
    private const string GAS_TANK_LEVEL_KEY = "gasTankLevel";

    public static readonly VarInfo varinfo = new VarInfo();

    /// <summary>
    /// Level of the gas tanks bought at the gas station; -1 while none is bought.
    /// </summary>
    public int gasTankLevel
    {
        get => PlayerPrefs.GetInt(GAS_TANK_LEVEL_KEY, -1);
        set => PlayerPrefs.SetInt(GAS_TANK_LEVEL_KEY, value);
    }
}
