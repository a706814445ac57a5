/// <summary>
/// These are the game's enums: player sides, one- or two-player mode, single- or multiplayer
/// status, five wind levels, wind direction, data types and option keys.
/// </summary>
public enum Player
{
    left,
    right,
    Null
}

public enum Game
{
    OnePlayer,
    TwoPlayer
}

public class Status
{
    public enum Game
    {
        Singleplayer,
        Multiplayer
    }
}

public enum WindLevel
{
    Level1,
    Level2,
    Level3,
    Level4,
    Level5
}

public enum WindDirection
{
    Left,
    Right
}

public enum TutorialStatus
{
}

public enum DataType
{
    Int,
    Str
}

public enum Option
{
    music,
    soundeffect,
    icelevel,
    endless,
    wind
}
