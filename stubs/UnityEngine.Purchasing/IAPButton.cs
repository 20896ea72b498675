// Stand-in for Unity IAP's codeless IAPButton: holds its product id and its purchase-complete event (no store: nothing completes a purchase).
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        public void TestOnPurchaseComplete(Product product) => onPurchaseComplete.Invoke(product);
    }
}
