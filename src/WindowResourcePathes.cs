using System;

/// <summary>
/// Resource paths of window prefabs. The last part of a path is the window's class name.
/// </summary>
public static class WindowResourcePathes
{
    private const string ROOT = "Windows/";

    public const string WAREHOUCE_BUYING_INTERACTIVE_PANEL = ROOT + nameof(ShopWindow);
    public const string SELL_CARGO_INSTANTLY_PANEL = ROOT + nameof(SellCargoInstantlyWindow);
    public const string BOOST_OR_CONTINUE = ROOT + nameof(WarehouseFillingWindow);
    public const string MAIN_MENU = ROOT + nameof(HomeMenuController);

    public static string Of(Type windowType) => ROOT + windowType.Name;

    public static string Of(WindowType type) => type switch
    {
        WindowType.MAIN_MENU => MAIN_MENU,
        _ => ROOT + type,
    };
}
