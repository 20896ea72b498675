// Stand-in for Unity IAP's store controller and store extensions: no store, so no product holds a receipt (unpaid).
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
    }

    public interface IAppleExtensions
    {
        Dictionary<string, string> GetIntroductoryPriceDictionary();
        string originalTransactionIdentifier { get; }
    }

    public class StandInStore : IStoreController, IAppleExtensions
    {
        private static StandInStore _instance;
        public static StandInStore Instance => _instance ??= new StandInStore();

        public ProductCollection products { get; }

        public StandInStore(params ProductDefinition[] catalogue)
        {
            products = new ProductCollection(catalogue.Select(d => new Product(d, new ProductMetadata())).ToArray());
            _instance = this;
        }

        public Dictionary<string, string> GetIntroductoryPriceDictionary() => new Dictionary<string, string>();
        public string originalTransactionIdentifier => null;
    }
}
