/*
 * Contract for initializing tests, checking whether a named test has started, and fetching its
 * ABNTestBase object.
 */
using Il2CppDummyDll;

[Token(Token = "0x2000020")]
public interface IABNTestManager
{
    [Token(Token = "0x6000109")]
    void Init();
    
    [Token(Token = "0x600010A")]
    bool IsTestStarted(string testName);
    
    [Token(Token = "0x600010B")]
    ABNTestBase TestByName(string testName);
}
