/*
 * Global messaging contract: send messages with string parameters, receive CommandModel events,
 * follow shop open state, show a promocode window.
 */
using com.telrovex.debug;
using System;
using UnityEngine;
namespace com.dalrenia.utils
{
	public interface IGlobalMessages
	{
		event Action<CommandModel> OnMessage;
		void SendMessage(String message, params String[] parameters);
		Action<bool> OnShopOpenedOrClosed { get; set; }
		GameObject ShowPromocodeWindow(Transform parent, int coins, int jumpTokens);
	}
}
