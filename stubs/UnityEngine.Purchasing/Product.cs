// Stand-in for Unity IAP's product types (no store here: a product holds a receipt only once a test paid for it).
using System;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, Subscription }

    public enum PurchaseFailureReason
    {
        /// <summary>
        /// Only one reason exists here; Unity IAP's enum has several more, such as UserCancelled.
        /// </summary>
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
        /// <summary>
        /// The description argument is dropped and no localizedDescription is kept, unlike Unity
        /// IAP's ProductMetadata.
        /// </summary>
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title;
            isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public ProductMetadata() : this(string.Empty, string.Empty, string.Empty, string.Empty, 0m) { }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
        internal DateTime purchaseDate;

        public Product() : this(new ProductDefinition(string.Empty, ProductType.Consumable), new ProductMetadata()) { }
        public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }
}
