/// <summary>
/// Global switches for music, sound effects, ice level, endless mode and wind.
/// </summary>
public static class Options
{
    public static bool Music;
    public static bool SoundEffect;
    public static bool IceLevel;
    public static bool Endless;
    public static bool Wind;
}
