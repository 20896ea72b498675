/// <summary>
/// Tells the player the subscription could not be checked without internet; closed by its background.
/// </summary>
public class SubsNoInternetAttentionWindow : WindowBase
{
}
