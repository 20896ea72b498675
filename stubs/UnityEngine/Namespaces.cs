// Stand-in for UnityEngine.SceneManagement, U2D sprite shapes and skins, iOS, SocialPlatforms and Unity.Collections (the engine is not here).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
    public struct Scene
    {
        public string name => "Game";
        public int buildIndex => 0;
    }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
        // The stand-in holds a single scene built by the host, so a load only logs it.
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Debug.Log("LoadScene " + name); }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteShapeController : MonoBehaviour
    {
    }
}

namespace UnityEngine.Experimental.U2D.Animation
{
    public class SpriteSkin : MonoBehaviour
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard
    {
    }
}

namespace Unity.Collections
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class ReadOnlyAttribute : Attribute { }
}
