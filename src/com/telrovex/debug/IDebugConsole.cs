using System;
using UnityEngine;
namespace com.telrovex.debug
{
	public interface IDebugConsole
	{
		/// <summary>
		/// Handlers stay referenced by the console until removed with -=.
		/// </summary>
		event Action<CommandModel> OnCommand;
		void Hide();
		/// <summary>
		/// A colour wraps the entry in a rich-text colour tag.
		/// </summary>
		void Log(String text, Color? color = null);
		/// <summary>
		/// The whole output log, newest entry first.
		/// </summary>
		string GetActualLog();
	}
}
