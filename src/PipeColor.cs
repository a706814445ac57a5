/// <summary>
/// Two-color choices for the game's elements. Most list yellow first, but BottomTopColor and
/// SidePartColor list blue first, so their integer values are swapped relative to the others.
/// </summary>
public enum PipeColor
{
    yellow,
    blue
}
public enum BackgroundColor
{
    yellow,
    blue
}
public enum CameraColor
{
    yellow,
    blue
}
public enum PlayerColor
{
    yellow,
    blue
}
public enum StarColor
{
    yellow,
    blue
}
public enum FastJump
{
    yellow,
    blue
}
public enum ColorManage
{
    dispose,
    process,
    running
}
public enum CorManageStatus
{
    Dispose,
    Process,
    Running
}





public enum BottomTopColor
{
    blue,
    yellow
}
public enum SidePartColor
{
    blue,
    yellow
}

public enum GateStatus
{
    Closed,
    LeftClosed,
    RightClosed
}
