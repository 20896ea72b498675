/// <summary>
/// The canvas's UI is the root that the windows on it find to reach the window manager.
/// </summary>
public partial class UI : IUIBase
{
    public IWindowManager windowManager => _windowManager;
}
