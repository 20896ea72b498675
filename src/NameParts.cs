using UnityEngine;

/// <summary>
/// The dot names of the map roads, in order; GlobalMessages ROAD_JUMP_TO_DOT picks one by index.
/// </summary>
public class NameParts : MonoBehaviour
{
    [SerializeField] private string[] _names = new string[0];

    public string[] GetNames => _names;
}
