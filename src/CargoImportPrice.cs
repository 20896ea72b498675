/*
 * Serializable pair of a cargo name and its integer price, usable in Unity-serialized lists.
 */
using System;
using Il2CppDummyDll;

[Serializable]
[Token(Token = "0x200003B")]
public class CargoImportPrice
{
    [Token(Token = "0x4000140")] [FieldOffset(Offset = "0x8")] public string cargoName;
    [Token(Token = "0x4000141")] [FieldOffset(Offset = "0xC")] public int cargoPrice;
}
