/// <summary>
/// Enumerates two lengths and four down and right steps.
/// </summary>
public enum Lenght
{
    One,
    Two
}
public enum PipeDown
{
    OneDown,
    TwoDown,
    ThreeDown,
    FourDown
}

public enum PipeRight
{
    OneRight,
    TwoRight,
    ThreeRight,
    FourRight
}
