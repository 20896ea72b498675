/// <summary>
/// Where a window is put: the scene's main canvas, the window manager's own UI layer, or its overlay above both.
/// </summary>
public enum UIPlaces
{
    Canvas,
    UI,
    Overlay,
}
