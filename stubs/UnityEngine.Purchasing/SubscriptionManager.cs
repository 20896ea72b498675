// Stand-in for Unity IAP's receipt-based SubscriptionManager/SubscriptionInfo: subscribed only when the product holds a receipt.
using System;

namespace UnityEngine.Purchasing
{
    public enum Result { True, False }

    public class SubscriptionInfo
    {
        private readonly string _productId;
        private readonly bool _subscribed;
        private readonly DateTime _purchaseDate;
        public SubscriptionInfo(string productId, bool subscribed, DateTime purchaseDate) { _productId = productId; _subscribed = subscribed; _purchaseDate = purchaseDate; }

        public string getProductId() => _productId;
        public Result isSubscribed() => _subscribed ? Result.True : Result.False;
        public Result isExpired() => _subscribed ? Result.False : Result.True;
        /// <summary>
        /// Cancellation and free trial always give False in this stub, while Unity IAP reads both
        /// from the receipt.
        /// </summary>
        public Result isCancelled() => Result.False;
        public Result isFreeTrial() => Result.False;
        public Result isAutoRenewing() => _subscribed ? Result.True : Result.False;
        public DateTime getPurchaseDate() => _purchaseDate;
        // The receipt carries no period, so an active subscription has no known end.
        public DateTime getExpireDate() => _subscribed ? DateTime.MaxValue : _purchaseDate;
        public DateTime getCancelDate() => default;
        public TimeSpan getSubscriptionPeriod() => TimeSpan.Zero;
    }

    public class SubscriptionManager
    {
        private readonly Product _product;
        /// <summary>
        /// The introJson argument is ignored here, while Unity IAP uses it for introductory-price
        /// details.
        /// </summary>
        public SubscriptionManager(Product product, string introJson) { _product = product; }
        public SubscriptionInfo getSubscriptionInfo() =>
            new SubscriptionInfo(_product.definition.id, _product.hasReceipt && _product.definition.type == ProductType.Subscription, _product.purchaseDate);
    }
}
