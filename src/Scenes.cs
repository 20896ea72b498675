/// <summary>
/// The game's scenes by name; WorldModel.CurScene maps the active scene's name onto them.
/// </summary>
public enum Scenes
{
    Game,
    HomeCity,
}
