/*
 * Chooses double or single precision; Double is 0, so it is the default value.
 */
using System;
namespace DalroNix
{
	public enum FloatSize
	{
		Double = 0,
		Single = 1	
	}
}
