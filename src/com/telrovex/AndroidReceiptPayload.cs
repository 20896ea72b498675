/*
 * Serializable pair holding a receipt's JSON text and its signature string.
 */
using System;
namespace com.telrovex
{
	[Serializable]
	public struct AndroidReceiptPayload
	{
		public string json;
		public string signature;
	}
}
