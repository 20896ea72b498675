/// <summary>
/// Object names of windows closed by name through IWindowManager.Close.
/// </summary>
public static class NamesWindows
{
    public const string LoadingScreen = "LoadingScreen";
}
