/// <summary>
/// Windows shown by kind rather than by class; WindowResourcePathes.Of gives each one's resource path.
/// </summary>
public enum WindowType
{
    MAIN_MENU,
}
