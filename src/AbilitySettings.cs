using System;

/// <summary>
/// Which abilities the application turns on; autoSaleCargoSetting sells building cargo
/// without asking.
/// </summary>
[Serializable]
public class AbilitySettings
{
    public bool autoSaleCargoSetting;
}
