/*
 * ScriptableObject asset that describes one factory by name, path ID and stat label;
 * CreateAssetMenu lets new instances be created from the editor.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000044")]
[CreateAssetMenu]
public class FactoryData : ScriptableObject
{
    [Token(Token = "0x4000193")] [FieldOffset(Offset = "0xC")] public string name;
    [Token(Token = "0x4000194")] [FieldOffset(Offset = "0x10")] public string pathID;
    [Token(Token = "0x4000195")] [FieldOffset(Offset = "0x14")] public string statLabel;
}
