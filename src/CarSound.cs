using UnityEngine;
using Zenject;

/// <summary>
/// controller for sounds collection of truck
/// </summary>
public class CarSound : MonoBehaviour
{
    [Inject] private IAudioManager _audioManager;

    private CarControl _car;

    /// <summary>
    /// The car whose engine this object sounds.
    /// </summary>
    private void Start()
    {
        _car = GetComponentInParent<CarControl>();
    }

    /// <summary>
    /// After the car has set its engine sound from its state this frame (pitch and volume from the
    /// wheels' rpm), the engine volume setting scales that volume.
    /// </summary>
    private void LateUpdate()
    {
        if (_car != null && _car.engineSound != null)
            _car.engineSound.volume *= _audioManager.EngineVolume;
    }
}
