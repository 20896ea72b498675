/*
 * A Unity component that describes one disk: how it is obtained, its price and its sprite, read
 * through properties, plus which of the three kinds it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiskModel : MonoBehaviour
{
    [SerializeField] private ObtainMethod obtainMethod;
    [SerializeField] private int price;
    [SerializeField] private Sprite sprite;
    [SerializeField] private GameObject ADICon;
    /// <summary>
    /// Unlike the private serialized fields, this field is public, so any script can change it.
    /// </summary>
    public Kind kind;

    /// <summary>
    /// The three disk models: plain, polished and two-colour.
    /// </summary>
    public enum Kind
    {
        DiskModel,
        DiskPolishing,
        DiskTwoColor
    }

    public ObtainMethod Method => obtainMethod;
    public Sprite DiskSprite => sprite;
    public int Price => price;

    public void EnableIcon(bool value) { }
}
