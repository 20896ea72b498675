// Stand-in for the AppMetrica SDK's data types (IYandexAppMetrica itself is the game's, in src).
public struct YandexAppMetricaConfig
{
    public struct Coordinates
    {
    }
}

public class YandexAppMetricaUserProfile
{
}

public class YandexAppMetricaRevenue
{
    public decimal PriceDecimal;
    public string Currency;
    public int? Quantity;
    public string ProductID;
}
