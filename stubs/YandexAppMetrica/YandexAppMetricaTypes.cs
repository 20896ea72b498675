// Stand-in for the AppMetrica SDK's data types (IYandexAppMetrica itself is the game's, in src).
public struct YandexAppMetricaConfig
{
    public string ApiKey;
    public string AppVersion;
    public Coordinates? Location;
    public YandexAppMetricaConfig(string apiKey) { ApiKey = apiKey; AppVersion = null; Location = null; }

    public struct Coordinates
    {
        public double Latitude;
        public double Longitude;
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
    public YandexAppMetricaRevenue(decimal priceDecimal, string currency) { PriceDecimal = priceDecimal; Currency = currency; }
}
