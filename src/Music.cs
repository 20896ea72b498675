using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    private int _current = -1;

    private void Start()
    {
        StartNextMusic();
    }

    /// <summary>
    /// Stops the track playing and plays the next one (after the last, the first again).
    /// </summary>
    public void StartNextMusic()
    {
        StopAllCoroutines();
        if (_current >= 0) music[_current].Stop();
        _current = (_current + 1) % music.Length;
        music[_current].Play();
        StartCoroutine(StartNextMusic(music[_current].clip.length));
    }

    /// <summary>
    /// This overload is a coroutine, so its body runs only when started through StartCoroutine.
    /// </summary>
    private IEnumerator StartNextMusic(float length)
    {
        yield return new WaitForSeconds(length);
        StartNextMusic();
    }

    public AudioSource[] music;
}
