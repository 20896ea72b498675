using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
    public void StartNextMusic()
    {
    }

    /// <summary>
    /// This overload is a coroutine, so its body runs only when started through StartCoroutine.
    /// </summary>
    private IEnumerator StartNextMusic(float length)
    {
        yield break;
    }

    public AudioSource[] music;
}
