using UnityEngine;

public class TireFrictions : MonoBehaviour
{
    /// <summary>
    /// Private but serialized, so only the Inspector sets it; other classes cannot read it.
    /// </summary>
    [SerializeField]
    private ObtainMethod obtainMethod;

    public int price;
    public string tireFrictions;
    public Sprite tireSprite;
    /// <summary>
    /// Rewarded ads to watch for the tire instead of paying the price.
    /// </summary>
    public int tireAdCost;
}
