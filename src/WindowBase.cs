using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the game's windows: Init runs once when the window opens, OnBeforeClose right before
/// it closes, then OnClose fires and the window object is destroyed.
/// </summary>
public abstract class WindowBase : MonoBehaviour, IWindow
{
    public event Action OnClose;

    private bool _inited;
    private bool _closed;

    /// <summary>
    /// When true a child button named "Background" closes the window.
    /// </summary>
    public virtual bool ShouldCloseByBackground => true;

    /// <summary>
    /// Called by the window manager right after the window is made: Init once, then the parameters.
    /// </summary>
    public void Open(params object[] parameters)
    {
        EnsureInited();

        if (parameters != null && parameters.Length > 0)
        {
            PassParameters(parameters);
        }
    }

    private void Start()
    {
        // Windows put on screen without the manager still get their Init.
        EnsureInited();
    }

    private void EnsureInited()
    {
        if (_inited) return;
        _inited = true;
        Init();
    }

    protected virtual void Init()
    {
        var background = transform.Find("Background");
        var button = background != null ? background.GetComponent<Button>() : null;

        if (button != null && ShouldCloseByBackground)
        {
            button.onClick.AddListener(Close);
        }
    }

    /// <summary>
    /// Windows declare typed PassParameters overloads; the untyped call goes to the one whose
    /// parameters fit the arguments, optional ones taking their defaults.
    /// </summary>
    public virtual void PassParameters(params object[] parameters)
    {
        parameters ??= new object[0];

        foreach (var method in GetType().GetMethods().Where(m => m.Name == nameof(PassParameters)))
        {
            var ps = method.GetParameters();

            if (ps.Length == 1 && ps[0].ParameterType == typeof(object[])) continue;
            if (parameters.Length > ps.Length || ps.Skip(parameters.Length).Any(p => !p.HasDefaultValue)) continue;
            if (parameters.Where((a, i) => a == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(a)).Any()) continue;

            method.Invoke(this, parameters.Concat(ps.Skip(parameters.Length).Select(p => p.DefaultValue)).ToArray());
            return;
        }

        Debug.LogWarning($"{GetType().Name}: no PassParameters takes {parameters.Length} such arguments");
    }

    public void Close()
    {
        if (_closed) return;
        _closed = true;

        OnBeforeClose();
        OnClose?.Invoke();
        Destroy(gameObject);
    }

    protected virtual void OnBeforeClose()
    {
    }
}
