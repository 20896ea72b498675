/*
 * Holds one car's technical figures (ID, name, power, speed, fuel) as a ScriptableObject asset;
 * CreateAssetMenu lets instances be created from the editor and filled in the inspector.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000043")]
[CreateAssetMenu]
public class CarTechParams : ScriptableObject
{
    [Token(Token = "0x400018E")] [FieldOffset(Offset = "0xC")] public string CarID;
    [Token(Token = "0x400018F")] [FieldOffset(Offset = "0x10")] public string CarName;
    [Token(Token = "0x4000190")] [FieldOffset(Offset = "0x14")] public int Power;
    [Token(Token = "0x4000191")] [FieldOffset(Offset = "0x18")] public int Speed;
    [Token(Token = "0x4000192")] [FieldOffset(Offset = "0x1C")] public int Fuel;
}
