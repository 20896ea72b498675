/// <summary>
/// Tags of promo actions; shop packs are tagged with their pack number instead.
/// </summary>
public enum PromoActionTag
{
    SimpleAction,
}
