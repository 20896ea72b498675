using System;
using Il2CppDummyDll;

/// <summary>
/// IsConnected answers synchronously; CheckInternet reports its result through a callback.
/// </summary>
[Token(Token = "0x200001B")]
public interface INetworkManager
{
    [Token(Token = "0x60000F2")]
    bool IsConnected();
    
    [Token(Token = "0x60000F3")]
    void CheckInternet(Action<bool> onComplete);
}
