/// <summary>
/// Holds the URLs the API calls use. host is the backend base, and the relative paths are appended
/// to it; paths ending in a slash get a user id appended after them. IpLocation, Ip and Privacy are
/// complete URLs of their own.
/// </summary>
public static class ApiEndPoints
{
    public static string IpLocation = "http://ip-api.com/json/";
    public static string host = "http://www.gamebackend.example/";
    public static string getuser = "Api/User/";
    public static string register = "Api/UserRegister";
    public static string login = "Api/User";
    public static string update = "Api/User/update/";
    public static string updatetoken = "api/User/UpdateToken";
    public static string Score = "Api/UserInfo/WeeklyScore/";
    public static string Match = "Api/UserInfo/WeeklyMatch/";
    public static string top50weekly = "Api/LeaderBoard/top50/weekly";
    public static string Date = "Api/Date";
    public static string Token = "Api/OAuth";
    public static string Ip = "https://api.ipify.org/?format=json";
    public static string Internet = "Api/test";
    public static string AdConfig = "api/ads/1";
    public static string Privacy = "http://www.gamesite.example/Home/Privacy";
}
