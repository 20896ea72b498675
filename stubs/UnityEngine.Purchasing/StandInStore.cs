// Stand-in for Unity IAP's store controller and store extensions: no store, so a purchase fails unpaid unless a test
// gave the product a receipt with GrantForTest. The store lists the products the game registers, with their titles and prices.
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
        public event Action<Product> PurchaseSucceeded;

        // The products as the store lists them: id, title, price in dollars and type.
        public StandInStore(params (string id, string title, decimal price, ProductType type)[] listing)
        {
            products = new ProductCollection(listing.Select(p => new Product(new ProductDefinition(p.id, p.type),
                new ProductMetadata(p.price.ToString("$0.00", System.Globalization.CultureInfo.InvariantCulture), p.title, string.Empty, "USD", p.price))).ToArray());
            _instance = this;
        }

        // Test hook only: the next purchase of productId is paid and gives the product a receipt.
        public static void GrantForTest(string productId) => _grantedForTest.Add(productId);

        public void InitiatePurchase(string productId) => Purchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), new ProductMetadata()));

        public bool Purchase(Product product)
        {
            if (!_grantedForTest.Remove(product.definition.id))
            {
                Debug.Log("Purchase of " + product.definition.id + " failed: no store");
                return false;
            }
            product.transactionID = Guid.NewGuid().ToString("N");
            product.purchaseDate = DateTime.UtcNow;
            product.receipt = Newtonsoft.Json.JsonConvert.SerializeObject(new { Store = "StandIn", TransactionID = product.transactionID });
            PurchaseSucceeded?.Invoke(product);
            return true;
        }

        public Dictionary<string, string> GetIntroductoryPriceDictionary() => new Dictionary<string, string>();
        public string originalTransactionIdentifier => null;
    }
}
