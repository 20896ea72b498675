/*
 * On each enable, counter-scales its transform by the screen's ratio to a 1920×1080 reference
 * along the chosen axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenScaler : MonoBehaviour
{
    private const float REFERENCED_WIDTH = 1920;

    private const float REFERENCED_HEIGHT = 1080;

    [SerializeField]
    private bool _isScaleWitdh;
    [SerializeField]
    private bool _isScaleHeight;

    private float _baseScaleX;
    private float _baseScaleY;

    private float _scaleX;
    private float _scaleY;

    private void Awake()
    {
        _baseScaleX = 1;
        _baseScaleY = 1;
    }
    
    private void OnEnable() 
    {
        _scaleX = Screen.width / REFERENCED_WIDTH;
        _scaleY = Screen.height / REFERENCED_HEIGHT;

        if (_isScaleWitdh)
        {
            // Example: a 3840-wide screen gives _scaleX 2, so the x scale becomes 0.5 and y and z
            // are set to 1.
            transform.localScale = new Vector3(_baseScaleX / _scaleX, 1, 1);
        }
        
        if (_isScaleHeight)
        {
            // If both flags are set, this assignment replaces the width one, leaving x at 1.
            transform.localScale = new Vector3(1, _baseScaleY / _scaleY, 1); 
        }

    }
}
