/*
 * Contract that reports whether racing is active and ends a race with an integer money multiplier.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000064")]
public interface IRacingEnd
{
    [Token(Token = "0x17000045")]
    bool Racing
    {
        [Token(Token = "0x60002D3")]
        get;
    }
    
    [Token(Token = "0x60002D4")]
    void RacingEnd(int moneyMultiplier);
}
