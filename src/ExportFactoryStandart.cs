using UnityEngine;
using System.Collections;

public class ExportFactoryStandart : MonoBehaviour
{
    /// <summary>
    /// Buffer for overlap queries filtered by filter2D.
    /// </summary>
    private Collider2D[] collider2D;
    public ContactFilter2D filter2D;
    public CargoControl cargoControl;
    public float spawnSpeed;
    /// <summary>
    /// Keeps the running coroutine so OnDisable can stop the same instance.
    /// </summary>
    private IEnumerator chekLine;

    private void OnEnable() { }

    private void OnDisable() { }

    private IEnumerator CheckLine()
    {
        // Yields nothing, so the check ends on its first step.
        yield break;
    }
}
