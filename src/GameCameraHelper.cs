using UnityEngine;

/// <summary>
/// Switches the game camera off while the global map is open and back on when it closes.
/// </summary>
public class GameCameraHelper : MonoBehaviour
{
    [SerializeField] private Camera _camera;

    public void EnableCamera(bool enable)
    {
        var cam = _camera != null ? _camera : GetComponent<Camera>();
        if (cam != null)
            cam.enabled = enable;
    }
}
