/*
 * Exposes a read-only array of the GameObjects that make up a factory.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000061")]
public interface IFactoryObj
{
    [Token(Token = "0x17000043")]
    GameObject[] FactoryObj
    {
        [Token(Token = "0x60002CF")]
        get;
    }
}
