using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Promo button that floats up and down over the HUD; clicks go through Button.onClick.
/// </summary>
public class FlyingButton : Button
{
    [SerializeField] private float _amplitude = 10f;
    [SerializeField] private float _speed = 2f;
    private float _offset;

    private void Update()
    {
        var offset = Mathf.Sin(Time.time * _speed) * _amplitude;
        transform.localPosition += new Vector3(0f, offset - _offset, 0f);
        _offset = offset;
    }
}
