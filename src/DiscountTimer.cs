/*
 * A Unity component that gets the world model and trucker stats through Zenject injection, and
 * holds an Inspector-set discount button, a product list and two integer flags.
 */
using UnityEngine;
using Zenject;

public class DiscountTimer : MonoBehaviour
{
    [Inject] private IWorldModel _worldModel;
    [Inject] private ITruckerStats _stats;
    
    [SerializeField] private GameObject _discountButton;
    
    private string[] _products;
    private int _showDiscountButton;
    private int _isDiscountActive;

    private void Start() { }
    

    private void Update() { }

    private void CheckTimer() { }

    public void SetCheatTimer() { }

    public void HideDiscount() { }
}
