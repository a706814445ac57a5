/// <summary>
/// Supplies the storage key strings for user fields through read-only properties over private
/// static fields. Each key equals its property name, and ApiCall also uses these keys as form field
/// names.
/// </summary>
internal static class UserKeys
{
    private static string _UserId = "UserId";
    private static string _UserName = "UserName";
    private static string _Password = "Password";
    private static string _Mail = "Mail";
    private static string _Country = "Country";
    private static string _WeeklyScore = "WeeklyScore";
    private static string _WeeklyMatch = "WeeklyMatch";

    public static string UserId { get => _UserId; }
    public static string UserName { get => _UserName; }
    public static string Password { get => _Password; }
    public static string Mail { get => _Mail; }
    public static string Country { get => _Country; }
    public static string WeeklyScore { get => _WeeklyScore; }
    public static string WeeklyMatch { get => _WeeklyMatch; }
}
