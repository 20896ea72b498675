using UnityEngine;

/// <summary>
/// A factory on the conveyor line: its mode is fixed by the first cargo it takes; it takes the
/// standard cargo of its buildType while canImport, and Acargo is the cargo it took last.
/// </summary>
public class ExportFactory : MonoBehaviour
{
    public enum Rezhim
    {
        nothing,
        standart
    }

    public Rezhim rezhim;

    public bool canImport = true;

    public int buildType;

    public GameObject Acargo;
}
