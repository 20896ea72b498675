using UnityEngine.SceneManagement;

/// <summary>
/// Build indexes of the game's scenes (in the order of Scenes) and of the active one.
/// </summary>
public static class SceneIndexes
{
    public static int GetCurrentId()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static class Controller
    {
        public static Index Game() => new Index((int)Scenes.Game);
    }

    public readonly struct Index
    {
        private readonly int _id;

        public Index(int id)
        {
            _id = id;
        }

        public int Id() => _id;
    }
}
