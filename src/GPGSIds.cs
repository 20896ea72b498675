/*
 * Holds twelve string constants naming leaderboard IDs, one per vehicle, so callers use a named
 * constant instead of repeating the literal text.
 */
using Il2CppDummyDll;

[Token(Token = "0x200001D")]
public static class GPGSIds
{
    /// <summary>
    /// Names and values follow one pattern: the name is leaderboard_ plus a vehicle in lower case,
    /// and the value is LEADERBOARD_ID_ plus the same vehicle in upper case. For example,
    /// leaderboard_gelik6x6 holds LEADERBOARD_ID_GELIK6X6.
    /// </summary>
    [Token(Token = "0x4000049")] public const string leaderboard_cam_8x8 = "LEADERBOARD_ID_CAM_8X8";
    [Token(Token = "0x400004A")] public const string leaderboard_truck_4x2 = "LEADERBOARD_ID_TRUCK_4X2";
    [Token(Token = "0x400004B")] public const string leaderboard_tracktor = "LEADERBOARD_ID_TRACKTOR";
    [Token(Token = "0x400004C")] public const string leaderboard_gelik6x6 = "LEADERBOARD_ID_GELIK6X6";
    [Token(Token = "0x400004D")] public const string leaderboard_volkswagenn = "LEADERBOARD_ID_VOLKSWAGENN";
    [Token(Token = "0x400004E")] public const string leaderboard_ural_next = "LEADERBOARD_ID_URAL_NEXT";
    [Token(Token = "0x400004F")] public const string leaderboard_gasel = "LEADERBOARD_ID_GASEL";
    [Token(Token = "0x4000050")] public const string leaderboard_niva = "LEADERBOARD_ID_NIVA";
    [Token(Token = "0x4000051")] public const string leaderboard_gas66 = "LEADERBOARD_ID_GAS66";
    [Token(Token = "0x4000052")] public const string leaderboard_kraz257 = "LEADERBOARD_ID_KRAZ257";
    [Token(Token = "0x4000053")] public const string leaderboard_cam_6x6 = "LEADERBOARD_ID_CAM_6X6";
    [Token(Token = "0x4000054")] public const string leaderboard_ural63 = "LEADERBOARD_ID_URAL63";
}
