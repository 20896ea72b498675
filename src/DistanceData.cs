/*
 * Component holding names, float multipliers and a two-dimensional integer distance table as
 * public fields for other scripts.
 */
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x200004C")]
public class DistanceData : MonoBehaviour
{
    [Token(Token = "0x40001B6")] [FieldOffset(Offset = "0xC")] public string[] names;
    [Token(Token = "0x40001B7")] [FieldOffset(Offset = "0x10")] public float[] multiplier;
    [Token(Token = "0x40001B8")] [FieldOffset(Offset = "0x14")] public int[,] distance;
}
