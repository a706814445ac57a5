/// <summary>
/// Moves a User between the object and DataIO storage, one key per field, with keys named by
/// UserKeys. SetUpUserData writes placeholders and saves them: 0 for the id and weekly counts, "0"
/// for name, password and mail, and "NULL" for country. UserClassToDisc writes every field and
/// saves, and DiscToUserClass reads them back into a new User. The id and weekly counts use the
/// integer accessors; the other fields use the string ones.
/// </summary>
internal static class UserIO
{
    public static void SetUpUserData()
    {
        DataIO.AddInt(UserKeys.UserId, 0);
        DataIO.AddStr(UserKeys.UserName, "0");
        DataIO.AddStr(UserKeys.Password, "0");
        DataIO.AddStr(UserKeys.Mail, "0");
        DataIO.AddStr(UserKeys.Country, "NULL");
        DataIO.AddInt(UserKeys.WeeklyScore, 0);
        DataIO.AddInt(UserKeys.WeeklyMatch, 0);
        DataIO.DataSave();
    }

    public static void UserClassToDisc(User user)
    {
        DataIO.AddInt(UserKeys.UserId, user.UserId);
        DataIO.AddStr(UserKeys.UserName, user.UserName);
        DataIO.AddStr(UserKeys.Password, user.Password);
        DataIO.AddStr(UserKeys.Mail, user.Mail);
        DataIO.AddStr(UserKeys.Country, user.Country);
        DataIO.AddInt(UserKeys.WeeklyScore, user.WeeklyScore);
        DataIO.AddInt(UserKeys.WeeklyMatch, user.WeeklyMatch);
        DataIO.DataSave();
    }

    public static User DiscToUserClass()
    {
        return new User
        {
            UserId = DataIO.ReadDataInt(UserKeys.UserId),
            UserName = DataIO.ReadDataStr(UserKeys.UserName),
            Password = DataIO.ReadDataStr(UserKeys.Password),
            Mail = DataIO.ReadDataStr(UserKeys.Mail),
            Country = DataIO.ReadDataStr(UserKeys.Country),
            WeeklyScore = DataIO.ReadDataInt(UserKeys.WeeklyScore),
            WeeklyMatch = DataIO.ReadDataInt(UserKeys.WeeklyMatch)
        };
    }
}
