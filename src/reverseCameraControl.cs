using UnityEngine;

/// <summary>
/// Camera behaviour for driving in reverse; enabled again when the car leaves the garage.
/// </summary>
public class reverseCameraControl : MonoBehaviour
{
}
