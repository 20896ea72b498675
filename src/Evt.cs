/// <summary>
/// Events sent through ISubscriptionManager.Trigger to whatever listens for them.
/// </summary>
public enum Evt
{
    REPAINT_ADAPTABLES
}
