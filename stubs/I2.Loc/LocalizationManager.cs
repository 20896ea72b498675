// Stand-in for I2 Localization's manager: no tables are here, so a term translates to itself.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
