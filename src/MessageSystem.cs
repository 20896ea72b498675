using UnityEngine;

/// <summary>
/// The balloon message system; isPointed is set while a message arrow points at a target.
/// </summary>
public class MessageSystem : MonoBehaviour
{
    public bool isPointed;
}
