/*
 * Exposes read-only properties for the car currently in use and the list of every CarControl;
 * neither has a setter here.
 */
using System.Collections.Generic;
using Il2CppDummyDll;

[Token(Token = "0x200005E")]
public interface IAllCarsProvider
{
    [Token(Token = "0x17000040")]
    CarControl CurrentCar
    {
        [Token(Token = "0x60002C4")]
        get;
    }
    
    [Token(Token = "0x17000041")]
    List<CarControl> AllCarControls
    {
        [Token(Token = "0x60002C5")]
        get;
    }
}
