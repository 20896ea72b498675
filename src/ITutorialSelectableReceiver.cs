/*
 * Implemented by objects that accept a TutorialSelectableItem handed to them.
 */
using Il2CppDummyDll;

[Token(Token = "0x200009C")]
public interface ITutorialSelectableReceiver
{
    [Token(Token = "0x6000466")]
    void ReceiveSelectableItem(TutorialSelectableItem item);
}
