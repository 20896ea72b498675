/*
 * Relays Unity lifecycle callbacks to inspector-assigned UnityEvents: Awake, OnEnable, Start,
 * OnDisable and OnDestroy each invoke their own event, in the order Unity calls those hooks.
 */
using UnityEngine;
using UnityEngine.Events;

public class AutorunElement : MonoBehaviour
{
    [SerializeField]
    private UnityEvent _onAwake;
    [SerializeField]
    private UnityEvent _onEnable;
    [SerializeField]
    private UnityEvent _onStart;
    [SerializeField]
    private UnityEvent _onDisable;
    [SerializeField]
    private UnityEvent _onDestory;
    
    private void Awake()
    {
        // The null-conditional call skips an unset event.
        _onAwake?.Invoke();
    }

    private void Start()
    {
        _onStart?.Invoke();
    }

    private void OnEnable()
    {
        _onEnable?.Invoke();
    }

    private void OnDisable()
    {
        _onDisable?.Invoke();
    }

    private void OnDestroy()
    {
        _onDestory?.Invoke();
    }
}
