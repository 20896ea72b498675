using Il2CppDummyDll;

/// <summary>
/// CurrentFactory is read-only here; SetFactoryAfterOpenMap is this contract's only way to change
/// it.
/// </summary>
[Token(Token = "0x2000062")]
public interface IFactoryProvider
{
    [Token(Token = "0x17000044")]
    Factory CurrentFactory
    {
        [Token(Token = "0x60002D0")]
        get;
    }
    
    [Token(Token = "0x60002D1")]
    void SetFactoryAfterOpenMap(Factory factory);
}
