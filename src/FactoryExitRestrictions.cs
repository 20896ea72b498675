/*
 * Serializable wrapper that carries an array of factory exit restrictions as one value.
 */
using System;
using Il2CppDummyDll;

[Serializable]
[Token(Token = "0x20000A7")]
public struct FactoryExitRestrictions
{
    [Token(Token = "0x400042C")] [FieldOffset(Offset = "0x0")] public FactoryExitRestriction[] restrictions;
}
