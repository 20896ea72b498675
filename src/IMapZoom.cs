/*
 * Write-only IsZoomLocked: callers can set the lock but cannot read it.
 */
using Il2CppDummyDll;

[Token(Token = "0x200006B")]
public interface IMapZoom
{
    [Token(Token = "0x1700004A")]
    bool IsZoomLocked
    {
        
        [Token(Token = "0x60002F0")]
        set;
    }
}
