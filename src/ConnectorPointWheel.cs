using UnityEngine;

/// <summary>
/// Hitch of a car: the body of the trailer connected to it.
/// </summary>
public class ConnectorPointWheel : MonoBehaviour
{
    public Rigidbody2D connectorBody;
}
