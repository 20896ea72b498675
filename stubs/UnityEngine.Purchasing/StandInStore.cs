// Stand-in for Unity IAP's store controller and store extensions: no store, so purchases fail as unavailable
// unless a test granted the product with GrantForTest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        public Product[] all { get; }
        public ProductCollection(Product[] products) { all = products; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IAppleExtensions
    {
        Dictionary<string, string> GetIntroductoryPriceDictionary();
        string originalTransactionIdentifier { get; }
    }

    public class StandInStore : IStoreController, IAppleExtensions
    {
        private static readonly HashSet<string> _grantedForTest = new HashSet<string>();
        private static StandInStore _instance;
        public static StandInStore Instance => _instance ??= new StandInStore();

        public ProductCollection products { get; }
        public readonly List<string> Attempts = new List<string>();
        public event Action<Product> PurchaseSucceeded;
        public event Action<Product, PurchaseFailureReason> PurchaseFailed;

        public StandInStore(params ProductDefinition[] catalogue)
        {
            products = new ProductCollection(catalogue.Select(d => new Product(d, new ProductMetadata())).ToArray());
            foreach (var p in products.all) if (_grantedForTest.Contains(p.definition.id)) GiveReceipt(p);
            _instance = this;
        }

        // Test hook only: makes purchases of productId succeed and gives the product a receipt.
        public static void GrantForTest(string productId)
        {
            _grantedForTest.Add(productId);
            var p = _instance?.products.WithID(productId);
            if (p != null) GiveReceipt(p);
        }

        public static void ClearGrantsForTest() => _grantedForTest.Clear();

        private static void GiveReceipt(Product p)
        {
            p.transactionID = Guid.NewGuid().ToString("N");
            p.purchaseDate = DateTime.UtcNow;
            p.receipt = Newtonsoft.Json.JsonConvert.SerializeObject(new { Store = "StandIn", TransactionID = p.transactionID, Payload = (string)null });
        }

        public void InitiatePurchase(string productId) => Purchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata()));

        public bool Purchase(Product product)
        {
            Attempts.Add(product.definition.id);
            if (_grantedForTest.Contains(product.definition.id))
            {
                GiveReceipt(product);
                PurchaseSucceeded?.Invoke(product);
                return true;
            }
            Debug.Log("Purchase of " + product.definition.id + " failed: no store");
            PurchaseFailed?.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
            return false;
        }

        public Dictionary<string, string> GetIntroductoryPriceDictionary() => new Dictionary<string, string>();
        public string originalTransactionIdentifier => null;
    }
}
