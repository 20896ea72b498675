using UnityEngine;

/// <summary>
/// Background layer that CamControl shifts with the camera: the layer sits at its start position
/// plus the offset (x, y, z).
/// </summary>
public class MoveBackCam : MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    private Vector3 _startPosition;

    private void Awake()
    {
        _startPosition = transform.localPosition;
    }

    private void LateUpdate()
    {
        transform.localPosition = _startPosition + new Vector3(x, y, z);
    }
}
