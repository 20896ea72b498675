/*
 * Describes one requirement tied to leaving a factory, identified by a text key, a place and a
 * restrictAfter value. Cargo requirements and building-resource requirements are each held as a
 * names array plus a separate counts array. isImportCargo flags the cargo kind. Being
 * Serializable, it can sit inside FactoryExitRestrictions' array.
 */
using System;
using Il2CppDummyDll;

[Serializable]
[Token(Token = "0x20000A8")]
public struct FactoryExitRestriction
{
    [Token(Token = "0x400042D")] [FieldOffset(Offset = "0x0")] public string textKey;
    [Token(Token = "0x400042E")] [FieldOffset(Offset = "0x4")] public string place;
    [Token(Token = "0x400042F")] [FieldOffset(Offset = "0x8")] public string restrictAfter;
    [Token(Token = "0x4000430")] [FieldOffset(Offset = "0xC")] public bool isImportCargo;
    [Token(Token = "0x4000431")] [FieldOffset(Offset = "0x10")] public string[] cargosNames;
    [Token(Token = "0x4000432")] [FieldOffset(Offset = "0x14")] public int[] cargosCounts;
    [Token(Token = "0x4000433")] [FieldOffset(Offset = "0x18")] public string[] buildResourcesNames;
    [Token(Token = "0x4000434")] [FieldOffset(Offset = "0x1C")] public int[] buildResourcesCounts;
}
