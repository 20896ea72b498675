using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Root of the shop screen; hands its children the scene's services.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    [Inject] private DiContainer _container;

    /// <summary>
    /// The slot whose info panel is open (null when none), and the info shown with it.
    /// </summary>
    public UIShopSlot InfoSlot { get; private set; }
    public string Info { get; private set; }

    public void SetActiveInfoPanel(bool active, UIShopSlot slot, string info)
    {
        InfoSlot = active ? slot : null;
        Info = active ? info : null;
    }

    /// <summary>
    /// The service of type T, also when it is bound only under its interfaces; null when absent.
    /// </summary>
    public T Inject<T>() where T : class =>
        _container?.TryResolve<T>() ?? typeof(T).GetInterfaces().Select(i => _container?.TryResolve(i)).OfType<T>().FirstOrDefault();
}
