using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action after a delay on the frame loop, through one hidden runner object.
/// </summary>
public class Delay : MonoBehaviour
{
    private static Delay _runner;

    public static void RunAfterDelay(float seconds, Action action)
    {
        if (_runner == null)
        {
            var holder = new GameObject("Delay");
            DontDestroyOnLoad(holder);
            _runner = holder.AddComponent<Delay>();
        }
        _runner.StartCoroutine(Run(seconds, action));
    }

    private static IEnumerator Run(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }
}
