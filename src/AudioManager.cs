using UnityEngine;
using Zenject;

public class AudioManager : MonoBehaviour, IAudioManager
{
    [SerializeField] private AudioSource[] _audioSources;

    /// <summary>
    /// The enum value is used as the array index, so SoundVariant order must match the inspector
    /// array; empty slots play nothing.
    /// </summary>
    public void PlaySound(SoundVariant sound)
    {
        if (_audioSources[(int)sound] != null)
        {
            _audioSources[(int)sound].Play();
        }
    }
}
