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

    private void OnEnable()
    {
        chekLine = CheckLine();
        StartCoroutine(chekLine);
    }

    private void OnDisable() => StopCoroutine(chekLine);

    /// <summary>
    /// Every spawnSpeed seconds, while nothing lies on the line (this object's collider), the current
    /// factory exports onto it.
    /// </summary>
    private IEnumerator CheckLine()
    {
        var line = GetComponent<Collider2D>();
        while (true)
        {
            yield return new WaitForSeconds(spawnSpeed);
            collider2D = new Collider2D[10];
            if (line.OverlapCollider(filter2D, collider2D) == 0)
                cargoControl.Export();
        }
    }
}
