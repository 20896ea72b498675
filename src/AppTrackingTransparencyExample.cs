/*
 * Declares a MonoBehaviour whose Awake and Start hooks do nothing.
 */
using UnityEngine;

public class AppTrackingTransparencyExample : MonoBehaviour
{
    private void Awake()
    {
        
    }

    private void Start()
    {
        
    }
}
