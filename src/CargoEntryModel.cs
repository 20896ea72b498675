/*
 * Describes one named cargo placement as position, rotation and scale vectors; being Serializable,
 * it can be stored inside CargoModel's array by Unity.
 */
using System;
using Il2CppDummyDll;
using UnityEngine;

[Serializable]
[Token(Token = "0x200002F")]
public struct CargoEntryModel
{
    [Token(Token = "0x40000B9")] [FieldOffset(Offset = "0x0")] public string name;
    [Token(Token = "0x40000BA")] [FieldOffset(Offset = "0x4")] public Vector3 position;
    [Token(Token = "0x40000BB")] [FieldOffset(Offset = "0x10")] public Vector3 rotation;
    [Token(Token = "0x40000BC")] [FieldOffset(Offset = "0x1C")] public Vector3 scale;
}
