using UnityEngine;

/// <summary>
/// Marker component; UIGetForRewarded keeps children that carry it active when disabled.
/// </summary>
public class UIIconPack : MonoBehaviour
{
}
