/*
 * Each time this object is enabled, logs as an error whether Appodeal has initialized rewarded
 * video.
 */
using AppodealAds.Unity.Api;
using UnityEngine;

public class AdsChecker : MonoBehaviour
{
    private void OnEnable()
    {
        Debug.LogError("test=" + Appodeal.isInitialized(Appodeal.REWARDED_VIDEO));
    }
}
