/*
 * Holds Inspector-set references to the map, the roads and two template objects used for editing.
 */
using UnityEngine;

public class EditorSettings : MonoBehaviour
{
    public GameObject globMap;
    public GameObject roads;
    public GameObject originObjRoad;
    public GameObject originObjDot;
    GameObject curEditObj;

    public void Edit() { }
}
