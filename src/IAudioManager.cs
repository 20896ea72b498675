using Il2CppDummyDll;

/// <summary>
/// Single entry point for playing sounds, chosen by a SoundVariant value.
/// </summary>
[Token(Token = "0x2000029")]
public interface IAudioManager
{
    [Token(Token = "0x6000136")]
    void PlaySound(SoundVariant sound);

    float MusicVolume { get; }

    float EngineVolume { get; }

    /// <summary>
    /// Volumes run from 0 to 1; values outside are clamped.
    /// </summary>
    void SetMusicVolume(float volume);

    void SetEngineVolume(float volume);
}
