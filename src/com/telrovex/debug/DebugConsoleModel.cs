/*
 * Serializable debug console layout, nested three deep: the model holds blocks, each block has a
 * type and entries of display, command and initial-value strings.
 */
using System;
namespace com.telrovex.debug
{
	[Serializable]
	public struct DebugConsoleModel
	{
		public DebugConsoleBlock[] blocks;
	}
	[Serializable]
	public struct DebugConsoleBlock
	{
		public string type;
		public DebugConsoleBlockData[] data;
	}
	[Serializable]
	public struct DebugConsoleBlockData
	{
		public string placeholder;
		public string label;
		public string command;
		public string command_off;
		public string init_value_key;
		public string reverse_init;
	}
}
