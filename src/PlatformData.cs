using UnityEngine;

/// <summary>
/// The store the build runs under, from the runtime platform.
/// </summary>
public static class PlatformData
{
    public enum Platform
    {
        Other,
        GooglePlay,
        AppStore
    }

    public static Platform CheckPlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Platform.GooglePlay;
                case RuntimePlatform.IPhonePlayer:
                    return Platform.AppStore;
                default:
                    return Platform.Other;
            }
        }
    }
}
