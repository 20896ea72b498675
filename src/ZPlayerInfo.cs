using System;
using UnityEngine;

/// <summary>
/// The player's identity on the game's server. The server address is a setting (env var
/// SUBSCRIPTION_SERVER_URL, else PlayerPrefs "subscription_server_url"), by default on this machine.
/// </summary>
public static class ZPlayerInfo
{
    public const string SERVER_URL_KEY = "subscription_server_url";
    public const string DEFAULT_SERVER_URL = "http://localhost:8081";
    private const string SERVER_ID_KEY = "zplayer_server_id";

    public static PlayerData data { get; } = new PlayerData();

    public class PlayerData
    {
        public string baseURL =>
            Environment.GetEnvironmentVariable("SUBSCRIPTION_SERVER_URL") ?? PlayerPrefs.GetString(SERVER_URL_KEY, DEFAULT_SERVER_URL);

        /// <summary>
        /// Made once per install and kept.
        /// </summary>
        public string serverId
        {
            get
            {
                if (!PlayerPrefs.HasKey(SERVER_ID_KEY)) PlayerPrefs.SetString(SERVER_ID_KEY, Guid.NewGuid().ToString("N"));
                return PlayerPrefs.GetString(SERVER_ID_KEY);
            }
        }
    }
}
