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
    
    /// <summary>
    /// The online service of type T (e.g. IFirebase) this manager provides, or null.
    /// </summary>
    T Get<T>() where T : class;
}
