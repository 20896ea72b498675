// Stand-in for Google Play Games (no Play services here): not signed in; saved games and leaderboards report failure.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus { Success, InternalError, Canceled }
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}

namespace GooglePlayGames.BasicApi.Video
{
    public enum VideoCaptureOverlayState { Unknown = -1, Shown = 1, Started = 2, Stopped = 3, Dismissed = 4 }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
    }

    public class SavedGameClient
    {
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback) => callback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;
        public static PlayGamesPlatform Instance => _instance ??= new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() => Instance;

        public SavedGameClient SavedGame { get; } = new SavedGameClient();
        public bool IsAuthenticated() => false;
        public void Authenticate(Action<SignInStatus> callback) => callback?.Invoke(SignInStatus.Canceled);
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public void ShowLeaderboardUI(string leaderboardId) => UnityEngine.Debug.Log("Play Games: not signed in, no leaderboard " + leaderboardId);
    }
}
