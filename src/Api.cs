/// <summary>
/// Plain data types for remote settings and accounts. Api keeps Android and iOS values side by
/// side: ad unit id arrays, unit counters, ad timing numbers, cross-promotion NewGame lists and a
/// RateUs flag. NewGame holds a title, link and image string. Token carries access_token,
/// token_type and expires_in, and User and UserLider hold account and weekly score fields.
/// </summary>
public class Api
{
    public bool Ok;
    public bool AndroidUnitFromApi;
    public bool IOSUnitFromApi;
    public string[] AdmobAndroidAdUnits;
    public string[] AdmobAndroidRewardedAdUnits;
    public string[] AdmobIOSAdUnits;
    public string[] AdmobIOSRewardedAdUnits;
    public int AndroidAdUnitNumber;
    public int IOSAdUnitNumber;
    public int AndroidAdSequence;
    public int IOSAdSequence;
    public int AndroidAdInGameTime;
    public int AndroidAdAfterGameTime;
    public int AndroidOfflineAdCountry;
    public int IOSAdInGameTime;
    public int IOSAdAfterGameTime;
    public int IOSOfflineAdCountry;
    public NewGame[] AndroidGames;
    public int AndroidGameNumber;
    public NewGame[] IOSGames;
    public int IOSGameNumber;
    public bool RateUs;
}

public class NewGame
{
    public string Title;
    public string Link;
    public string Img;
}

internal class Token
{
    public string access_token { get; set; }
    public string token_type { get; set; }
    public int expires_in { get; set; }
}

public class User
{
    public int UserId { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Mail { get; set; }
    public string Country { get; set; }
    public int WeeklyScore { get; set; }
    public int WeeklyMatch { get; set; }
}

/// <summary>
/// UserLider has the User fields without Password and Mail; WeeklyLeaderboardItem reads it to fill
/// the leaderboard detail panel.
/// </summary>
public class UserLider
{
    public int UserId { get; set; }
    public string UserName { get; set; }
    public string Country { get; set; }
    public int WeeklyScore { get; set; }
    public int WeeklyMatch { get; set; }
}
