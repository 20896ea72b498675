/*
 * Pairs a car name with a trailer name in one small value type.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000056")]
public struct CarTransactionInfo
{
    [Token(Token = "0x4000218")] [FieldOffset(Offset = "0x0")] public string CarName;
    [Token(Token = "0x4000219")] [FieldOffset(Offset = "0x4")] public string TrailerName;
}
