/*
 * Names six value kinds, from Object at 0 through Null at 5.
 */
using System;
namespace DalroNix
{
	public enum JObjectKind
	{
		Object = 0, 
	    Array = 1, 
	    String = 2, 
	    Number = 3, 
	    Boolean = 4, 
	    Null = 5,
	}
}
