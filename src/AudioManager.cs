/*
 * Plays sounds from an inspector array and keeps music and engine volumes clamped to 0..1. Each
 * new volume is pushed to the audio sources of the Music and CarSound objects found in the scene
 * at that moment.
 */
using UnityEngine;
using Zenject;

public class AudioManager : MonoBehaviour, IAudioManager
{
    [SerializeField] private AudioSource[] _audioSources;

    public float MusicVolume { get; private set; } = 1f;

    public float EngineVolume { get; private set; } = 1f;

    public void PlaySound(SoundVariant sound)
    {
        // The SoundVariant value is the array index, so the array must follow the enum's order; a
        // null slot plays nothing.
        if (_audioSources[(int)sound] != null)
        {
            _audioSources[(int)sound].Play();
        }
    }

    public void SetMusicVolume(float volume)
    {
        // A value such as 1.4 becomes 1, and -0.2 becomes 0.
        MusicVolume = Mathf.Clamp01(volume);

        foreach (var music in FindObjectsOfType<Music>())
            foreach (var source in music.music)
                source.volume = MusicVolume;
    }

    /// <summary>
    /// Applies to the audio sources under every truck's CarSound.
    /// </summary>
    public void SetEngineVolume(float volume)
    {
        EngineVolume = Mathf.Clamp01(volume);

        foreach (var carSound in FindObjectsOfType<CarSound>())
            foreach (var source in carSound.GetComponentsInChildren<AudioSource>(true))
                source.volume = EngineVolume;
    }
}
