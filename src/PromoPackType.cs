/// <summary>
/// How a promo is offered: a flying button (Default) or the first/second purchase pack icon.
/// </summary>
public enum PromoPackType
{
    Default,
    First,
    Second,
}
