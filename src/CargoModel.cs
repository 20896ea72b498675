/*
 * Serializable wrapper that carries an array of cargo placements as one value.
 */
using System;
using Il2CppDummyDll;

[Serializable]
[Token(Token = "0x200002E")]
public struct CargoModel
{
    [Token(Token = "0x40000B8")] [FieldOffset(Offset = "0x0")] public CargoEntryModel[] cargos;
}
