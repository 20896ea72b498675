/*
 * Resolves warehouse factory "0" on Awake and adds it under that id if it is absent; GetReward
 * sets its stored minerals to its capacity.
 */
using UnityEngine;

public class WarehouseReward : MonoBehaviour
{
    private Mining _warehouse;

    private void Awake()
    {
        _warehouse = ServiceLocator.Container.Resolve<IFactoryProvider>().Get("0");

        if (_warehouse == null)
        {
            _warehouse = ServiceLocator.Container.Resolve<IFactoryProvider>().Add("0", "$$0x0000$$");
        }
    }
    
    public void GetReward()
    {
        _warehouse.StoredMinerals = _warehouse.Capacity;
    }
}
