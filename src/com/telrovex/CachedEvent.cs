/*
 * Pairs an event key with a dictionary of named parameter values.
 */
using System.Collections.Generic;
namespace com.telrovex
{
	public struct CachedEvent
	{
		public string key;
		public Dictionary<string,object> parameters;
	}
}
