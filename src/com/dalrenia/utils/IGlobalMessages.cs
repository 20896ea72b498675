using com.telrovex.debug;
using System;
namespace com.dalrenia.utils
{
	public interface IGlobalMessages
	{
		/// <summary>
		/// Handlers stay referenced by the implementer until removed with -=.
		/// </summary>
		event Action<CommandModel> OnMessage;
		void SendMessage(String message);
	}
}
