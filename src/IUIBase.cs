/// <summary>
/// The UI root above a window: a window finds it among its parents to reach the window manager.
/// </summary>
public interface IUIBase
{
    IWindowManager windowManager { get; }
}
