// Stand-in for Google Play Games (no Play services here): not signed in; saved games and leaderboards report failure.
namespace GooglePlayGames.BasicApi.Video
{
    public enum VideoCaptureOverlayState { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { }

    public interface ISavedGameMetadata
    {
    }
}
