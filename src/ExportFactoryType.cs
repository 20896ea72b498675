/*
 * Component that tags its GameObject with a StaticScript.ExportFactoryType value.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000050")]
public class ExportFactoryType : MonoBehaviour
{
    [Token(Token = "0x40001D0")] [FieldOffset(Offset = "0xC")] public StaticScript.ExportFactoryType exportFactoryType;
}
