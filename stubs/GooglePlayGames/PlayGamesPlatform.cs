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
    public enum VideoCaptureOverlayState { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged, UseManual, UseLastKnownGood, UseMostRecentlySaved }

    public interface ISavedGameMetadata
    {
    }

    public struct SavedGameMetadataUpdate
    {
    }

    public class SavedGameClient
    {
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback) => callback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback) =>
            callback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback) => callback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
        /// <summary>
        /// An empty body: nothing is deleted, unlike the real client.
        /// </summary>
        public void Delete(ISavedGameMetadata metadata) { }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;
        public static PlayGamesPlatform Instance => _instance ??= new PlayGamesPlatform();
        /// <summary>
        /// Only returns the instance, where the real Activate also makes the platform
        /// Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate() => Instance;

        public SavedGameClient SavedGame { get; } = new SavedGameClient();
        /// <summary>
        /// Always reports Canceled without any sign-in attempt, so later calls always see a player
        /// who is not signed in.
        /// </summary>
        public void Authenticate(Action<SignInStatus> callback) => callback?.Invoke(SignInStatus.Canceled);
        public void SignOut() { }
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public void ShowLeaderboardUI(string leaderboardId) => UnityEngine.Debug.Log("Play Games: not signed in, no leaderboard " + leaderboardId);
    }
}
