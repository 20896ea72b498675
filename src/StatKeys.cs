using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This behaviour has empty lifecycle methods and does nothing at runtime.
/// </summary>
public class StatKeys : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
