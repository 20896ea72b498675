using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Creates, shows and closes windows by type or resource path; prefabs come from Resources.
/// Catch windows are made by others and only kept and closed here.
/// </summary>
public class WindowManager : MonoBehaviour, IWindowManager
{
    private static WindowManager _instance;

    [Inject] private DiContainer _container;

    private readonly List<(GameObject go, int order)> _windows = new List<(GameObject, int)>();
    private readonly List<GameObject> _catchWindows = new List<GameObject>();
    private BaseInfoWindow _limitsMessage;

    public static WindowManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WindowManager>();
            }
            return _instance != null ? _instance : new GameObject(nameof(WindowManager)).AddComponent<WindowManager>();
        }
    }

    /// <summary>
    /// Path or name of the window to show once the open windows are closed.
    /// </summary>
    public string NextWindowIs { get; set; }

    private void Awake()
    {
        if (_instance == null) _instance = this;

        // Promo buttons are put under "WindowManager/UI".
        PlaceOf(UIPlaces.UI);
    }

    private void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    public T Show<T>() where T : MonoBehaviour, IWindow => Open<T>(UIPlaces.Canvas, null);

    public T Show<T>(params object[] parameters) where T : MonoBehaviour, IWindow => Open<T>(UIPlaces.Canvas, parameters);

    public T ShowOnOverlay<T>() where T : MonoBehaviour, IWindow => Open<T>(UIPlaces.Overlay, null);

    public T ShowOnOverlay<T>(params object[] parameters) where T : MonoBehaviour, IWindow => Open<T>(UIPlaces.Overlay, parameters);

    /// <summary>
    /// A window of that kind already in the scene is shown again instead of being made anew.
    /// </summary>
    public GameObject Show(WindowType type)
    {
        var path = WindowResourcePathes.Of(type);
        var windowType = TypeOf(path);
        var existing = windowType == null ? null : Resources.FindObjectsOfTypeAll<Component>().FirstOrDefault(windowType.IsInstanceOfType);

        if (existing == null) return ShowWindow(path, UIPlaces.Canvas, 0);

        existing.gameObject.SetActive(true);
        existing.transform.SetAsLastSibling();
        return existing.gameObject;
    }

    private static System.Type TypeOf(string path)
    {
        var type = typeof(WindowManager).Assembly.GetType(path.Substring(path.LastIndexOf('/') + 1));
        return type != null && typeof(Component).IsAssignableFrom(type) ? type : null;
    }

    private T Open<T>(UIPlaces place, object[] parameters) where T : MonoBehaviour, IWindow
    {
        var go = ShowWindow(WindowResourcePathes.Of(typeof(T)), place, 0);
        var window = go.GetComponent<T>();

        if (window is WindowBase windowBase)
            windowBase.Open(parameters);
        else if (parameters != null && parameters.Length > 0)
            window.PassParameters(parameters);

        return window;
    }

    /// <summary>
    /// Windows with a higher order are drawn above those with a lower one.
    /// </summary>
    public GameObject ShowWindow(string path, UIPlaces place, int order)
    {
        var prefab = Resources.Load<GameObject>(path);
        var go = _container != null ? _container.InstantiatePrefab(prefab, PlaceOf(place)) : Instantiate(prefab, PlaceOf(place));
        go.name = prefab.name;

        Register(go, order);
        // Init before the window's OnEnable, as for a window that is shown once it is set up.
        (go.GetComponent<IWindow>() as WindowBase)?.Open();
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Puts a window prefab on the main canvas.
    /// </summary>
    public GameObject ShowWindow(GameObject prefab)
    {
        if (prefab == null)
        {
            Debug.LogWarning("WindowManager: no window prefab to show");
            return null;
        }

        var go = _container != null ? _container.InstantiatePrefab(prefab, PlaceOf(UIPlaces.Canvas)) : Instantiate(prefab, PlaceOf(UIPlaces.Canvas));
        go.name = prefab.name;
        Register(go, 0);
        return go;
    }

    private void Register(GameObject go, int order)
    {
        _windows.Add((go, order));

        var window = go.GetComponent<IWindow>();
        if (window != null)
            window.OnClose += () => Forget(go);

        foreach (var w in _windows.Where(w => w.go != null).OrderBy(w => w.order))
            w.go.transform.SetAsLastSibling();
    }

    private void Forget(GameObject go)
    {
        _windows.RemoveAll(w => w.go == go || w.go == null);
        _catchWindows.RemoveAll(w => w == go || w == null);

        if (!OpenWindows().Any(w => w != go))
            ShowNext();
    }

    private void ShowNext()
    {
        if (string.IsNullOrEmpty(NextWindowIs)) return;

        var next = NextWindowIs;
        NextWindowIs = null;
        ShowWindow(next, UIPlaces.Canvas, 0);
    }

    private IEnumerable<GameObject> OpenWindows() =>
        _windows.Select(w => w.go).Concat(_catchWindows).Where(go => go != null).ToList();

    /// <summary>
    /// Closes the open windows with this name; a window the manager did not open is hidden.
    /// </summary>
    public void Close(string windowName)
    {
        var found = OpenWindows().Where(go => go.name == windowName).ToList();

        if (found.Count == 0)
        {
            var sceneObject = GameObject.Find(windowName);
            if (sceneObject != null) sceneObject.SetActive(false);
            return;
        }

        foreach (var go in found)
            CloseWindow(go, true);
    }

    private void CloseWindow(GameObject go, bool destroy)
    {
        var window = go.GetComponent<IWindow>();

        if (window != null)
        {
            window.Close();
            return;
        }

        if (destroy) Destroy(go);
        else go.SetActive(false);
        Forget(go);
    }

    public bool IsUIExist(string uiName) =>
        OpenWindows().Any(go => go.name == uiName && go.activeInHierarchy) || GameObject.Find(uiName) != null;

    /// <summary>
    /// A message with only an accept button: the info window without auto close.
    /// </summary>
    public BaseInfoWindow ShowPopUpAcceptOnly(string message) => Show<BaseInfoWindow>(message, false, false);

    /// <summary>
    /// Shows the limits-reached message, or takes it down when the limit is lifted.
    /// </summary>
    public void ShowReachedLimitsMessage(bool reached)
    {
        if (_limitsMessage != null)
            _limitsMessage.Close();
        _limitsMessage = null;

        if (reached)
            _limitsMessage = Show<BaseInfoWindow>(LocalizationKeys.ReachedLimits, true, false);
    }

    /// <summary>
    /// The reward window, as Game.ShowRewardWindow opens it, without a close callback.
    /// </summary>
    public void ShowLootReward(RewardsController rewards, RewardSource source = default)
    {
        Show<RewardWindow>(rewards, null, source);
    }

    /// <summary>
    /// Keeps a window made elsewhere on screen, catching input until it is closed.
    /// </summary>
    public void ShowCatchWindow(GameObject window)
    {
        if (window == null) return;

        if (window.transform.parent == null)
            window.transform.SetParent(PlaceOf(UIPlaces.Canvas), false);

        window.SetActive(true);
        window.transform.SetAsLastSibling();
        _catchWindows.Add(window);

        var w = window.GetComponent<IWindow>();
        if (w != null)
        {
            w.OnClose += () => Forget(window);
            (w as WindowBase)?.Open();
        }
    }

    /// <summary>
    /// Drops every catch window at once, without their close handlers.
    /// </summary>
    public void RemoveAllCatchWindows()
    {
        foreach (var go in _catchWindows.Where(go => go != null))
            Destroy(go);

        _catchWindows.Clear();
    }

    /// <summary>
    /// Closes every catch window (hidden instead of destroyed when destroy is false, for windows
    /// that have no Close), then shows the next window if one is waiting and showNext is set.
    /// </summary>
    public void CloseAllCatchUI(bool destroy = true, bool showNext = true)
    {
        var next = NextWindowIs;
        if (!showNext) NextWindowIs = null;

        foreach (var go in _catchWindows.Where(go => go != null).ToList())
            CloseWindow(go, destroy);

        _catchWindows.Clear();

        if (showNext) ShowNext();
        else NextWindowIs = next;
    }

    private Transform PlaceOf(UIPlaces place)
    {
        if (place == UIPlaces.Canvas)
        {
            var canvas = GameObject.Find("Canvas");
            if (canvas != null) return canvas.transform;
        }

        var layerName = place == UIPlaces.Overlay ? "Overlay" : "UI";
        var layer = transform.Find(layerName);

        if (layer == null)
        {
            layer = new GameObject(layerName).transform;
            layer.SetParent(transform, false);
        }

        if (place == UIPlaces.Overlay) layer.SetAsLastSibling();
        return layer;
    }
}
