/// <summary>
/// Outcome of one request: StandBy before it starts, Running while pending.
/// </summary>
public enum ApiStatus
{
    True,
    False,
    StandBy,
    Running,
    BadRequest,
    ConnectionError
}
