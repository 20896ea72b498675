using UnityEngine;

/// <summary>
/// Import/export carrier on a conveyor; in mode cargo it carries the cargo object.
/// </summary>
public class IE : MonoBehaviour
{
    public enum Rezhim
    {
        nothing,
        cargo
    }

    public Rezhim rezhim;

    public GameObject cargo;
}
