/// <summary>
/// Separates ordinary pipes from gate pipes.
/// </summary>
public enum PipeType
{
    Normal,
    Gate
}
