/// <summary>
/// Seventeen string constants and no state or methods, grouped by name into settings, audio slider
/// and mixer entries, suit flags, player suit and rank, a save entry and high-score lists. Each is
/// a const, so its value is copied into the code that uses it, and assemblies built against an
/// older value keep that old string until they are rebuilt.
/// </summary>
public class PlayerPrefKeys
{
    public const string SLOW_MO_MODE_KEY = "SlowMoMode";
    public const string FULLSCREEN_KEY = "Fullscreen";
    public const string MUSIC_SLIDER_VALUE = "MusicSlider";
    public const string SFX_SLIDER_VALUE = "SFXSlider";
    public const string MUSIC_MIXER_VOLUME = "MusicMixerVolume";
    public const string SFX_MIXER_VOLUME = "SFXMixerVolume";
    public const string AUDIO_MIXER_MUSIC_CHANNEL = "musicVol";
    public const string AUDIO_MIXER_SFX_CHANNEL = "sfxVol";
    public const string HAS_HEARTS_KEY = "HasHearts";
    public const string HAS_CLUBS_KEY = "HasClubs";
    public const string HAS_DIAMONDS_KEY = "HasDiamonds";
    public const string HAS_SPADES_KEY = "HasSpades";
    public const string PLAYER_SUIT_KEY = "PlayerSuit";
    public const string PLAYER_RANK_KEY = "PlayerRank";
    public const string PLAYER_SAVE_KEY = "Save";
    public const string SPEEDRUN_HIGH_SCORES_KEY = "SpeedRunHighScores";
    public const string FEWEST_DEATHS_HIGH_SCORES_KEY = "FewestDeathsHighScores";
}
