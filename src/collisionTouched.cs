using UnityEngine;

/// <summary>
/// Marks a surface that wheels raise dust on; an isract of 0 turns the dust off.
/// </summary>
public class collisionTouched : MonoBehaviour
{
    public int isract = 1;
}
