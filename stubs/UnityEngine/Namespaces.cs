// Stand-in for UnityEngine.SceneManagement, U2D sprite shapes and skins, iOS, SocialPlatforms and Unity.Collections (the engine is not here).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        public string name => "Game";
        public int buildIndex => 0;
        public bool isLoaded => true;
        public bool IsValid() => true;
        public GameObject[] GetRootGameObjects() => EngineLoop.objects.FindAll(g => !g.destroyed && !g.asset && g.transform.parent == null).ToArray();
    }
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => 1;
        public static Scene GetActiveScene() => new Scene();
        // The stand-in holds a single scene built by the host, so a load only logs and reports it loaded.
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Debug.Log("LoadScene " + name); sceneLoaded?.Invoke(new Scene(), mode); }
        public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(index.ToString(), mode);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) { LoadScene(name, mode); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode = LoadSceneMode.Single) { LoadScene(index, mode); return new AsyncOperation(); }
    }
}

namespace UnityEngine.U2D
{
    public class Spline
    {
        readonly System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3>();
        public int GetPointCount() => points.Count;
        public Vector3 GetPosition(int i) => points[i];
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public void InsertPointAt(int i, Vector3 p) => points.Insert(i, p);
        public void RemovePointAt(int i) => points.RemoveAt(i);
        public void Clear() => points.Clear();
    }
    public class SpriteShapeController : MonoBehaviour
    {
        public Spline spline { get; } = new Spline();
        public void RefreshSpriteShape() { }
    }
}

namespace UnityEngine.Experimental.U2D.Animation
{
    public class SpriteSkin : MonoBehaviour
    {
        public Transform rootBone { get; set; }
        public Transform[] boneTransforms { get; set; } = new Transform[0];
    }
}

namespace UnityEngine.iOS
{
    public enum DeviceGeneration { Unknown }
    public static class Device
    {
        public static DeviceGeneration generation => DeviceGeneration.Unknown;
        public static string systemVersion => "0";
        public static string advertisingIdentifier => "";
        public static bool advertisingTrackingEnabled => false;
        public static void RequestStoreReview() => Debug.Log("RequestStoreReview");
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
    public enum UserScope { Global, FriendsOnly }
    public struct Range { public int from, count; public Range(int from, int count) { this.from = from; this.count = count; } }
    public interface IScore { string leaderboardID { get; } long value { get; } string userID { get; } int rank { get; } }
    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        Range range { get; set; }
        TimeScope timeScope { get; set; }
        IScore[] scores { get; }
        bool loading { get; }
        void LoadScores(Action<bool> callback);
    }
}

namespace Unity.Collections
{
    public enum Allocator { Invalid, None, Temp, TempJob, Persistent }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class ReadOnlyAttribute : Attribute { }
}
