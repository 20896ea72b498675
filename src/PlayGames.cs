/*
 * Links the game to Google Play Games: sign-in, one named cloud save, and leaderboards. Every
 * cloud call goes through Open. Open stores the wanted action in a shared field and opens the save
 * with automatic conflict resolution. The open callback then reads, writes or deletes, depending
 * on that field. A read writes the cloud data over the world model's local save file, and a write
 * uploads that file.
 */
using System.IO;
using DG.Tweening;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Zenject;

public class PlayGames : MonoBehaviour
{
    // The cloud save's name; it holds the world model's local save file.
    private const string CLOUD_SAVE = "truckers_save";

    // What the cloud save is opened for.
    private enum CloudAction { Read, Write, Delete }

    /// <summary>
    /// Open sets this just before its asynchronous request. OnSavedGameOpened reads it to choose
    /// what to do with the opened save.
    /// </summary>
    private CloudAction _cloudAction;

    /// <summary>
    /// This is the world model's save file. A cloud read writes over it, and a cloud write sends
    /// its bytes.
    /// </summary>
    private static string LocalSave => SaveSystem.PathFor<WorldModelConfiguration>();

    private void Start()
    {
        // Activation comes first because AccountEnter and every other method here go through
        // PlayGamesPlatform.Instance.
        PlayGamesPlatform.Activate();
        AccountEnter(true);
    }

    public void AccountExit()
    {
        PlayGamesPlatform.Instance.SignOut();
        Debug.Log("Play Games: signed out");
    }

    /// <summary>
    /// Signs in; at the game's start the cloud save is read after.
    /// </summary>
    public void AccountEnter(bool stargGame)
    {
        // A failed sign-in only logs. With stargGame false, a successful sign-in also reads
        // nothing.
        PlayGamesPlatform.Instance.Authenticate(status =>
        {
            if (status != SignInStatus.Success)
                Debug.Log($"Play Games: not signed in ({status}), local progress kept");
            else if (stargGame)
                OpenSavedGame(CLOUD_SAVE);
        });
    }

    public void OpenSavedGame(string fileName)
    {
        Open(fileName, CloudAction.Read);
    }

    private void Open(string fileName, CloudAction action)
    {
        _cloudAction = action;
        // ReadCacheOrNetwork may return cached data. When versions conflict, the one with the
        // longest playtime is kept.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
    }

    public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.Log($"Play Games: cloud save not opened ({status}), local progress kept");
            return;
        }
        var client = PlayGamesPlatform.Instance.SavedGame;
        switch (_cloudAction)
        {
            case CloudAction.Read:
                // The cloud progress replaces the local save; the world model loads it at the next start.
                client.ReadBinaryData(game, (readStatus, data) =>
                {
                    // A failed or empty read leaves the local file untouched, so an empty cloud
                    // save never wipes local progress.
                    if (readStatus == SavedGameRequestStatus.Success && data != null && data.Length > 0)
                        File.WriteAllBytes(LocalSave, data);
                });
                break;
            case CloudAction.Write:
                // With no local file, an empty byte array is committed. The blank metadata update
                // adds no description or image.
                client.CommitUpdate(game, new SavedGameMetadataUpdate(), File.Exists(LocalSave) ? File.ReadAllBytes(LocalSave) : new byte[0], OnSavedGameWritten);
                break;
            case CloudAction.Delete:
                client.Delete(game);
                Debug.Log("Play Games: cloud save deleted");
                break;
        }
    }

    public void SaveToCloud()
    {
        Open(CLOUD_SAVE, CloudAction.Write);
    }

    public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        Debug.Log(status == SavedGameRequestStatus.Success ? "Play Games: progress saved to the cloud" : $"Play Games: cloud save not written ({status})");
    }

    public void DeleteCloudSave()
    {
        Open(CLOUD_SAVE, CloudAction.Delete);
    }

    public void ScoreReport(int score, string leaderboard)
    {
        PlayGamesPlatform.Instance.ReportScore(score, leaderboard, reported =>
            Debug.Log($"Play Games: score {score} {(reported ? "reported to" : "not reported to")} {leaderboard}"));
    }

    public void OpenLiderBoard(string leaderboard)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
    }
}
