using UnityEngine;

/// <summary>
/// Odometer on a cargo object; switched back on when the cargo is released from a trailer.
/// </summary>
public class OdometerControl : MonoBehaviour
{
}
