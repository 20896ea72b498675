using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One HTTP request through WWW, stepped by a hidden runner object on the frame loop, so the
/// answer (or the error, also after the timeout) is reported on the main thread. Dispose drops it.
/// </summary>
public class SimpleGetRequest : IDisposable
{
    private readonly WWW _www;
    private GameObject _runner;

    /// <summary>
    /// GET of url; onResult receives the body.
    /// </summary>
    public SimpleGetRequest(string url, int timeoutSeconds, Action<string> onResult, Action onError)
        : this(new WWW(url), timeoutSeconds, www => onResult?.Invoke(www.text), onError)
    {
    }

    private SimpleGetRequest(WWW www, int timeoutSeconds, Action<WWW> onDone, Action onError)
    {
        _www = www;
        _runner = new GameObject(nameof(SimpleGetRequest));
        _runner.AddComponent<Runner>().StartCoroutine(Wait(timeoutSeconds, onDone, onError));
    }

    /// <summary>
    /// POST of form to url; onHeaders receives the answer's headers.
    /// </summary>
    public static SimpleGetRequest Create(string url, WWWForm form, Action<Dictionary<string, string>> onHeaders, Action onError) =>
        new SimpleGetRequest(new WWW(url, form), 10, www => onHeaders?.Invoke(www.responseHeaders), onError);

    private IEnumerator Wait(int timeoutSeconds, Action<WWW> onDone, Action onError)
    {
        // Wall-clock deadline: the frame loop's time may run faster than the network.
        var deadline = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        while (!_www.isDone && DateTime.UtcNow < deadline)
            yield return null;

        var ok = _www.isDone && string.IsNullOrEmpty(_www.error);
        Dispose();
        if (ok) onDone(_www);
        else onError?.Invoke();
    }

    public void Dispose()
    {
        if (_runner == null) return;
        Object.Destroy(_runner);
        _runner = null;
        _www.Dispose();
    }

    private class Runner : MonoBehaviour
    {
    }
}
