/*
 * Serializable receipt record naming the store, the transaction ID and the payload text.
 */
using System;
namespace com.telrovex
{
	[Serializable]
	public struct PurchaseReceipt
	{
		public string Store;
		public string TransactionID;
		public string Payload;
	}
}
