/*
 * A Unity component that holds Inspector-set min/max ranges for distance, height, tangent weight
 * and tangent height, a dot count, a SpriteShape controller, a sprite and two object references.
 */
using UnityEngine;
using UnityEngine.U2D;

public class RoadBilder : MonoBehaviour
{
    public float distanceMin;
    public float distanceMax;
    public float heightMin;
    public float heightMax;
    public int dotCount;
    public float tangentWeightMin;
    public float tangentWeightMax;
    public float tangentHeightMin;
    public float tangentHeightMax;
    public SpriteShapeController shapeController;
    public Sprite sprite;
    public GameObject gameObject1;
    public GameObject DotMap;

    public void SplineEditor() { }

    public void CopyBack() { }
}
