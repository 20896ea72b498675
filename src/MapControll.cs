using UnityEngine;

/// <summary>
/// Global map input: drags the camera holder with the mouse and flies the map camera to a dot (HolderTween).
/// </summary>
public class MapControll : MonoBehaviour
{
    public GameObject holder;
    public Camera mapCamera;
    public bool canDrag = true;
    public float dragSpeed = 0.05f;
    // A jump that the map's lessons wait for; the camera's fly (HolderTween) is not one.
    public bool _isJumping;

    private bool _mouseEnabled;
    private Vector3 _lastMouse;
    private HolderTween _holderTween;

    public HolderTween HolderTween => _holderTween ??= new HolderTween(this);

    public void SwitchMouseState(bool on)
    {
        _mouseEnabled = on;
        _lastMouse = Input.mousePosition;
    }

    private void Update()
    {
        HolderTween.Step(Time.deltaTime);
        if (!_mouseEnabled || !canDrag || _isJumping || HolderTween.Playing || holder == null)
            return;
        if (Input.GetMouseButtonDown(0))
            _lastMouse = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            holder.transform.localPosition -= (Input.mousePosition - _lastMouse) * dragSpeed;
            _lastMouse = Input.mousePosition;
        }
    }

    internal Transform TweenTarget => mapCamera != null ? mapCamera.transform : Camera.main != null ? Camera.main.transform : null;
}

/// <summary>
/// Moves the map camera from a start position to a value over duration seconds.
/// </summary>
public class HolderTween
{
    public float duration = 0.5f;

    private readonly MapControll _owner;
    private Vector3 _value, _from;
    private float _elapsed;
    private bool _playing;
    public bool Playing => _playing;

    public HolderTween(MapControll owner) => _owner = owner;

    public void SetValue(Vector3 value, Vector3 from)
    {
        _value = value;
        _from = from;
    }

    /// <summary>
    /// Plays from the start position to the value.
    /// </summary>
    public void From()
    {
        _elapsed = 0f;
        _playing = true;
        Step(0f);
    }

    internal void Step(float deltaTime)
    {
        if (!_playing)
            return;
        _elapsed += deltaTime;
        var t = duration > 0f ? Mathf.Clamp01(_elapsed / duration) : 1f;
        var target = _owner.TweenTarget;
        if (target != null)
            target.position = Vector3.Lerp(_from, _value, t);
        if (t < 1f)
            return;
        _playing = false;
    }
}
