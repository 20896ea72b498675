/*
 * Finds or creates one AudioPlayer on first use, then plays clips loaded from Resources by name as
 * one-shots through an AudioSource it fetches or adds lazily.
 */
using UnityEngine;

/// <summary>
/// Plays short named sound effects (clips from Resources) through one shared AudioSource.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer _instance;
    private AudioSource _source;

    public static AudioPlayer Instance
    {
        get
        {
            // Unity's null check also treats a destroyed instance as missing, so it is found or
            // made again.
            if (!_instance)
                _instance = FindObjectOfType<AudioPlayer>();
            if (!_instance)
                _instance = new GameObject("AudioPlayer").AddComponent<AudioPlayer>();
            return _instance;
        }
    }

    public void Play(string clipName)
    {
        if (!_source)
            _source = GetComponent<AudioSource>();
        if (!_source)
            _source = gameObject.AddComponent<AudioSource>();
        AudioClip clip = Resources.Load<AudioClip>(clipName);
        // A clip name with nothing under Resources loads null and plays nothing.
        if (clip)
            _source.PlayOneShot(clip);
    }
}
