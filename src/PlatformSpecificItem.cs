/*
 * At Start, sets its GameObject active or inactive using the flag for the detected store platform.
 */
using UnityEngine;

public class PlatformSpecificItem : MonoBehaviour
{
    [SerializeField]
    private bool _availableInAndroid;
    [SerializeField]
    private bool _availableInIos;
    
    private void Start()
    {
        var isAndroid = PlatformData.CheckPlatform == PlatformData.Platform.GooglePlay;

        var isIos = PlatformData.CheckPlatform == PlatformData.Platform.AppStore;

        // On any other platform neither branch runs, so the object keeps its current active state.
        if (isAndroid)
        {
            gameObject.SetActive(_availableInAndroid);
        }
        else if (isIos)
        {
            gameObject.SetActive(_availableInIos);
        }
    }
}
