/*
 * Read-only purchase details: product, decimal and display price, currency, type, both receipts,
 * transaction and signature.
 */
namespace com.telrovex
{
	public interface IPurchaseData
	{
		string ProductId {get;}
		decimal Price {get;}
		string PriceString {get;}
		string CurrencyCode {get;}
		string ProductType {get;}
		string UnityReceiptString {get;}
		string StoreReceiptString {get;}
		string TransactionId {get;}
		string Signature {get;}
	}
}
