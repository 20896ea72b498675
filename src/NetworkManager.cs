using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's online side on this machine: reachability is what the device reports, time is the device clock,
/// the online config holds only the values saved on the device, and purchase reports are logged and kept.
/// </summary>
public class NetworkManager : INetworkManager, INetworkTime, IFacebookWrapper, IFirebase
{
    // The online config flag as last known on the device (no remote config here).
    public const string WHEEL_MENU_SHOWN_COMPLETELY_KEY = "WheelMenuShownCompletely";

    public List<(decimal price, string currencyCode)> TrackedPurchases { get; } = new List<(decimal, string)>();

    public bool IsConnected() => Application.internetReachability != NetworkReachability.NotReachable;

    public void CheckInternet(Action<bool> onComplete) => onComplete?.Invoke(IsConnected());

    public T Get<T>() where T : class => this as T;

    public DateTime CurrentTime => DateTime.Now;

    public void TrackPurchase(decimal price, string currencyCode)
    {
        TrackedPurchases.Add((price, currencyCode));
        Debug.Log($"[facebook] purchase {price} {currencyCode}");
    }

    public bool WasWheelMenuBeenShowCompletely() => PlayerPrefs.GetInt(WHEEL_MENU_SHOWN_COMPLETELY_KEY, 0) == 1;
}
