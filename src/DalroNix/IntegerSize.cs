/*
 * Names eight integer widths, widest first, with even values unsigned and odd values signed.
 */
using System;
namespace DalroNix
{
	public enum IntegerSize
	{
		UInt64 = 0,
		Int64 = 1,
		UInt32 = 2,
		Int32 = 3,
		UInt16 = 4,
		Int16 = 5,
		UInt8 = 6,
		Int8 = 7
	}
}
