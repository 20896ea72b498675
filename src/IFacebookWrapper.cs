/// <summary>
/// Reports purchases to the social network's analytics.
/// </summary>
public interface IFacebookWrapper
{
    void TrackPurchase(decimal price, string currencyCode);
}
