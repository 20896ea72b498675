using UnityEngine.SceneManagement;

/// <summary>
/// Promocode server answers, answer parts and the localization keys of its messages.
/// </summary>
public static class Consts
{
    // Whole answers for a refused code; any other answer is "count;type;count;type...".
    public const string PROMOCODE_REQUEST_HAS_USED = "USED";
    public const string PROMOCODE_REQUEST_DOESNT_EXIST = "NOT_FOUND";
    public const char DATA_SEPARATOR = ';';
    public const string MONEY = "money";
    public const string JUMP_TOKENS = "jump_tokens";

    public const string PROMOCODE_ERROR_WRONG = "promocode.error.wrong";
    public const string PROMOCODE_ERROR_ALREADY_USED = "promocode.error.used";
    public const string PROMOCODE_SERVER_ERROR = "promocode.error.server";

    // Reasons reported to statistics.
    public const string PROMOCODE_HAS_USED_STAT = "has used";
    public const string PROMOCODE_WRONG_STAT = "wrong";

    public static class GLOB
    {
        public static string ACTIVE_GAME_SCENE => SceneManager.GetActiveScene().name;
    }
}
