using DG.Tweening;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Zenject;

public class PlayGames : MonoBehaviour
{
    private void Start()
    {
    }

    public void AccountExit()
    {
    }

    public void AccountEnter(bool stargGame)
    {
    }

    public void OpenSavedGame(string fileName)
    {
    }

    /// <summary>
    /// Plugin callback; the game metadata is meaningful only when status is Success.
    /// </summary>
    public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
    }

    public void SaveToCloud()
    {
    }

    /// <summary>
    /// Write callback with the same status and metadata contract as the open callback.
    /// </summary>
    public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
    }

    public void DeleteCloudSave()
    {
    }

    public void ScoreReport(int score, string leaderboard)
    {
    }

    public void OpenLiderBoard(string leaderboard)
    {
    }
}
