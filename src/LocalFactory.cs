using UnityEngine;
using Zenject;

/// <summary>
/// Makes the promo UI (buttons and offer windows) from its prefabs, injected by the scene's
/// container.
/// </summary>
public class LocalFactory : MonoBehaviour
{
    public const string PROMO_BUTTON = "UI/PromoButton";

    /// <summary>
    /// Unity's == treats a destroyed instance as null, so after destruction it is looked up again.
    /// </summary>
    private static LocalFactory _instance;

    /// <summary>
    /// Null when nothing injected this instance; Create then uses plain Instantiate.
    /// </summary>
    [Inject] private DiContainer _container;

    public static LocalFactory Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<LocalFactory>();
            // An instance made here gets no container, so its prefabs are instantiated without
            // injection.
            if (_instance == null) _instance = new GameObject(nameof(LocalFactory)).AddComponent<LocalFactory>();
            return _instance;
        }
    }

    public GameObject CreateUIPromoButton(Transform parent) =>
        Create(Resources.Load<GameObject>(PROMO_BUTTON), parent);

    public GameObject CreatePrefab(GameObject parent, GameObject prefab) =>
        Create(prefab, parent != null ? parent.transform : null);

    public PackWindow CreatePackWindow(Transform parent) => CreateWindow<PackWindow>(null, parent);

    /// <summary>
    /// The promo offer window: a pack window filled with reward lines.
    /// </summary>
    public PackWindow CreateUIWindow(Transform parent) => CreateWindow<PackWindow>(null, parent);

    public BuyInsufficientResourceWindow CreateBuyInsufficientResourceWindow(GameObject prefab, Transform parent) =>
        CreateWindow<BuyInsufficientResourceWindow>(prefab, parent);

    public void PurgeObject(GameObject go)
    {
        // Destroy takes effect at the end of the frame, not at once.
        if (go != null) Destroy(go);
    }

    private T CreateWindow<T>(GameObject prefab, Transform parent) where T : Component =>
        Create(prefab != null ? prefab : Resources.Load<GameObject>(WindowResourcePathes.Of(typeof(T))), parent).GetComponent<T>();

    private GameObject Create(GameObject prefab, Transform parent) =>
        _container != null ? _container.InstantiatePrefab(prefab, parent) : Instantiate(prefab, parent);
}
