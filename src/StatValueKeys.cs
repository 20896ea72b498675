/*
 * Component with empty Start and Update; attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatValueKeys : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
