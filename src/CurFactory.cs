using Il2CppDummyDll;

/// <summary>
/// Internal, so only this assembly sees it; building starts at zero.
/// </summary>
[Token(Token = "0x2000039")]
internal class CurFactory
{
    [Token(Token = "0x400013F")] [FieldOffset(Offset = "0x8")] public int building;
    /// <summary>
    /// The factory this entry stands for.
    /// </summary>
    public Factory factory;
}
