using System;
namespace com.telrovex.debug
{
	public interface IDebugConsole
	{
		/// <summary>
		/// Handlers stay referenced by the console until removed with -=.
		/// </summary>
		event Action<CommandModel> OnCommand;
		void Hide();
		void Log(String text);
	}
}
