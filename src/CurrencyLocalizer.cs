using System;

/// <summary>
/// Converts prices to the hard currency (jump tokens). A local-currency price converts at the
/// local price of one token; without one the coin price converts at CoinsPerToken. A margin is
/// added and the result rounded up.
/// </summary>
public class CurrencyLocalizer
{
    public static CurrencyLocalizer LocalService { get; } = new CurrencyLocalizer();

    /// <summary>
    /// Local-currency price of one token; 0 while the store has not given one.
    /// </summary>
    public decimal TokenLocalPrice { get; set; }

    public int CoinsPerToken { get; set; } = 100;

    public decimal Margin { get; set; } = 0.1m;

    /// <summary>
    /// True when the local price was converted; false when the coin price stood in for it.
    /// </summary>
    public bool TryConvertToHardCurrencyWithMargin(decimal localPrice, int coinPrice, out int tokens)
    {
        var converted = localPrice > 0 && TokenLocalPrice > 0;
        var amount = converted ? localPrice / TokenLocalPrice : (decimal)coinPrice / Math.Max(1, CoinsPerToken);

        tokens = (int)Math.Ceiling(amount * (1 + Margin));
        return converted;
    }
}
