/// <summary>
/// Table keys picked by type; each member's name is its key.
/// </summary>
public enum WordKey
{
    KEY_MUSIC_BUTTON_MONEY,
    KEY_MUSIC_BUTTON_CLAIM,
    KEY_MUSIC_BUTTON_DOUBLE,
}
