using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues actions from any thread and runs them on Unity's main thread in Update.
/// </summary>
public class CrossThreadDispatcher : MonoBehaviour
{
    public static CrossThreadDispatcher Instance { get; private set; }
    private List<Action> _callbacks;
    
    private void Awake()
    {
        // The first instance is kept across scene loads; later instances do not replace it.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    private void Update()
    {
        if (_callbacks == null || _callbacks.Count <= 0)
        {
            return;
        }

        List<Action> callbacks;
        lock (_callbacks)
        {
            // The queue is emptied before it runs, so an action queued by another runs on the next frame.
            callbacks = new List<Action>(_callbacks);
            _callbacks.Clear();
        }

        // Each callback runs in its own try block, so one throwing does not skip the rest.
        callbacks.ForEach(action =>
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        });
    }

    public void CallInMainThread(Action callback)
    {
        if (callback == null)
        {
            return;
        }
        
        // The list is created lazily on the first call.
        if (_callbacks == null)
        {
            System.Threading.Interlocked.CompareExchange(ref _callbacks, new List<Action>(), null);
        }

        lock (_callbacks)
        {
            _callbacks.Add(callback);
        } 
    }
}
