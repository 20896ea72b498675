// Stand-in for Unity IAP's codeless IAPButton: a click of its Button asks the stand-in store, which answers unpaid.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        private void Start() => GetComponent<UI.Button>()?.onClick.AddListener(PurchaseProduct);

        public void PurchaseProduct()
        {
            var store = StandInStore.Instance;
            var product = store.products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata());
            if (store.Purchase(product)) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
        }

        // As a click: completes only what a test granted, else the purchase fails unpaid.
        public void TestOnPurchaseComplete(Product product) => PurchaseProduct();
    }
}
