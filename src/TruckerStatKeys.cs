/// <summary>
/// Names of the trucker analytics events, their values, and counted stats read with ITruckerStats.GetData.
/// </summary>
public static class TruckerStatKeys
{
    /// <summary>
    /// MAP_UI_* and GLOBAL_MAP_* strings are event names or parameter values sent exactly as
    /// written, so renaming one separates new analytics data from earlier data.
    /// </summary>
    public const string MAP_UI_SHOWED = "map_ui_showed";
    public const string MAP_OPENED = "map_opened";
    public const string MAP_CLOSED = "map_closed";
    public const string MAP_UI_PARAMS_TUTORIAL = "tutorial";
    public const string MAP_UI_PARAMS_PURCHASING = "purchasing";
    public const string MAP_UI_PARAMS_BONUS = "bonus";
    public const string MAP_UI_PARAMS_AUTOCLOSED = "autoclosed";
    public const string GLOBAL_MAP_SESSION = "global_map_session";
    public const string GLOBAL_MAP_OPEN = "open";
    public const string GLOBAL_MAP_CLOSE = "close";
    /// <summary>
    /// These keys are read through GetData, which prefixes them and looks them up in PlayerPrefs,
    /// so renaming one starts its count again from zero.
    /// </summary>
    public const string CRAFTED_TRUCKS = "crafted_trucks";
    public const string WORKSHOP_PURCHASED = "workshop_purchased";
    public const string WORKSHOP_ATTEMPTS = "workshop_attempts";
    public const string CRANE_PURCHASED = "crane_purchased";
}
