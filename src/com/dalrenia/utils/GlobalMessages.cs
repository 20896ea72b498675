using System;
using com.telrovex.debug;
using UnityEngine;

namespace com.dalrenia.utils
{
	/// <summary>
	/// Carries messages between the game's parts: SendMessage builds a CommandModel and hands it to every OnMessage handler.
	/// </summary>
	public class GlobalMessages : IGlobalMessages
	{
		public const string GOTO = "GOTO";
		public const string DEBUG_RESPONSE = "DEBUG_RESPONSE";
		public const string MAP = "MAP";
		public const string CHECK_MAP_ROAD = "CHECK_MAP_ROAD";
		public const string CARGO_AUDIO = "CARGO_AUDIO";
		public const string ROAD_JUMP_TO_DOT = "ROAD_JUMP_TO_DOT";
		public const string TUTORIAL_BUY_CAR_PATH = "TUTORIAL_BUY_CAR_PATH";
		public const string TUTORIAL_BUY_PART_PATH = "TUTORIAL_BUY_PART_PATH";
		public const string TUTORIAL_BACK_TO_GARAGE = "TUTORIAL_BACK_TO_GARAGE";
		public const string ENABLE_MAP = "ENABLE_MAP";
		public const string TUTORIAL_LEARNING_FURNITURE = "TUTORIAL_LEARNING_FURNITURE";
		public const string TUTORIAL_LEARNING_BRICKYARD = "TUTORIAL_LEARNING_BRICKYARD";
		public const string TUTORIAL_LEARNING_FACTORY1 = "TUTORIAL_LEARNING_FACTORY1";
		public const string TUTOR_HELP_CRANE = "TUTOR_HELP_CRANE";
		public const string TUTOR_BACK_TO_SCRAPYARD = "TUTOR_BACK_TO_SCRAPYARD";
		public const string TUTOR_RESTORE_CRANE = "TUTOR_RESTORE_CRANE";
		public const string TUTOR_CRANE_TO_FACTORY = "TUTOR_CRANE_TO_FACTORY";
		public const string TRACK_GLOBAL_MAP = "TRACK_GLOBAL_MAP";
		public const string ADD_PROMO_JUMP_TOKEN = "ADD_PROMO_JUMP_TOKEN";
		public const string PROMOCODE_REWARD = "PROMOCODE_REWARD";

		// Resources path of the promocode reward window prefab.
		public const string PROMOCODE_REWARD_WINDOW_PATH = "Windows/PromocodeRewardWindow";

		public event Action<CommandModel> OnMessage;

		public Action<bool> OnShopOpenedOrClosed { get; set; }

		public void SendMessage(string message, params string[] parameters)
		{
			OnMessage?.Invoke(new CommandModel(message, parameters));
		}

		/// <summary>
		/// Puts the reward window under parent (made and injected by the window manager, from its prefab or a bare
		/// window when none ships) and announces the reward.
		/// </summary>
		public GameObject ShowPromocodeWindow(Transform parent, int coins, int jumpTokens)
		{
			var window = WindowManager.Instance.ShowWindow(PROMOCODE_REWARD_WINDOW_PATH, UIPlaces.Canvas, 0);
			window.transform.SetParent(parent, false);
			SendMessage(PROMOCODE_REWARD, coins.ToString(), jumpTokens.ToString());
			return window;
		}
	}
}
