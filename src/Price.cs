/// <summary>
/// A product's price in real money as the shop shows it.
/// </summary>
public class Price
{
    public int Value { get; }

    public Price(string productId, int value)
    {
        Value = value;
    }
}
