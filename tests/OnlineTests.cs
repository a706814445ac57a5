using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// With the server stand-in running in this process on a free local port.
public class OnlineTests : GameTest
{
    public OnlineTests() => StartServer();

    void Register(string name, string password = "pass1", string mail = null)
    {
        Do("click FirstRegOrLoginPage_Register", "type Register_UsernameInputField " + name, "type Register_PasswordInputField " + password,
            "type Register_EMailInputField " + (mail ?? name + "@mail.example"), "click Register_Register", "wait 0.2");
    }

    static bool ServerSignsIn(string name, string password)
    {
        using var client = new HttpClient();
        var form = new FormUrlEncodedContent(new[] { KeyValuePair.Create("grant_type", "password"), KeyValuePair.Create("username", name), KeyValuePair.Create("password", password) });
        return client.PostAsync(ApiEndPoints.host + ApiEndPoints.Token, form).Result.Content.ReadAsStringAsync().Result.Contains("access_token");
    }

    [Fact]
    public void FirstStart_ReadsAdConfigAndCountry_SetsPromo_UsesServerAdUnits()
    {
        Start();
        Assert.True(Active("PrivacyTutorial"));
        Assert.True(ApiCall.Instance.JData.Ok);
        Assert.Equal("Try our new game!", Text(Field<GameObject>("NewGameTitle")));
        Assert.True(UIController.Instance.NewGameApiReady);
        // US comes from the IP-location route, which answers with the CountryCode setting that
        // StartServer passes to the server.
        Assert.Equal("US", PlayerPrefs.GetString("countryCode"));
        Assert.True(AdShowController.Instance.USA);
        string printed = Printed();
        Assert.Contains("Ads: GDPR consent True", printed);
        Assert.True(AdShowController.Instance.RewardedAdReady());
    }

    [Fact]
    public void FirstStart_WithAnUnreadableCountryReply_SavesTheCountryAsUnknown()
    {
        // Points the IP-location address at Api/Date, which answers with plain text in the form
        // yyyy-MM-dd instead of JSON. The game cannot read a country from that, so it stores
        // country_status as false.
        Start(1, "Api/Date");
        Assert.True(ApiCall.Instance.CountryReady);
        Assert.Equal("false", PlayerPrefs.GetString("country_status"));
    }

    [Fact]
    public void ExitAndEscape_ShowThePromo_OpenItsLink_BackToMain_Exit()
    {
        Start();
        Do("click PrivacyTutorialPage_Ok", "click Main_Exit");
        Assert.True(Active("NewGame"));
        // A non-default texture width shows the sprite was built from the promo image the server
        // sends.
        Assert.Equal(2, Field<GameObject>("NewGameImage").GetComponent<Image>().sprite.texture.width);
        Do("click NewGamePanel_OpenApp");
        Assert.Contains("OpenURL: market://details?id=example.newgame", Printed());
        Do("click NewGamePanel_NotNow");
        Assert.True(Active("Main"));
        // Escape opens the NewGame panel from Main, and a second Escape closes it again.
        Do("press Escape");
        Assert.True(Active("NewGame"));
        Do("press Escape");
        Assert.True(Active("Main"));
        Do("click Main_Exit", "click NewGamePanel_Exit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Register_ChecksFields_SignsIn_AndRefusesATakenName()
    {
        Start();
        // The name, the password with a space and the mail without an @ each raise their own
        // error, and the page stays open.
        Register("Bob", "pa ss", "bob");
        Assert.True(Active("Register"));
        Assert.True(Active("Register_UsernameError"));
        Assert.True(Active("Register_PasswordError"));
        Assert.True(Active("Register_EMailError"));
        Register("bob");
        Assert.True(Active("Main"));
        Assert.True(GameUserController.Instance.Signed);
        Assert.True(ServerSignsIn("bob", "pass1"));
        Do("click Settings_LogInOut");
        // The server finds bob already taken and answers false, so the name error shows and no
        // account is added.
        Register("bob", "pass2", "other@mail.example");
        Assert.True(Active("Register_UsernameError"));
        Assert.Equal("Username: Error! Please, select different username!", NewApiObjects.Instance.Register_UsernameText.text);
        Do("click Register_Privacy");
        Assert.Contains("OpenURL: " + ApiEndPoints.Privacy, Printed());
    }

    [Fact]
    public void Login_SignsIn_OrShowsTheLoginErrors()
    {
        Start();
        Register("ann");
        // Logs out first, so the second Settings_LogInOut click opens the register-or-login page.
        Do("click Settings_LogInOut", "click Main_Settings", "click Settings_LogInOut");
        Assert.True(Active("FirstRegOrLoginPage"));
        Do("click FirstRegOrLoginPage_Login", "type Login_UsernameInputField ann", "click Login_Login", "wait 0.1");
        // Only the password is empty here, so only its error shows.
        Assert.True(Active("Login_PasswordError"));
        Do("type Login_PasswordInputField wrong", "click Login_Login", "wait 0.1");
        Assert.True(Active("Login"));
        // A wrong password gives the server's invalid_grant reply, which does not say which field
        // is wrong, so both errors show.
        Assert.True(Active("Login_UsernameError"));
        Assert.True(Active("Login_PasswordError"));
        Assert.False(GameUserController.Instance.Signed);
        Do("type Login_PasswordInputField pass1", "click Login_Login", "wait 0.1");
        Assert.True(Active("Main"));
        Assert.True(GameUserController.Instance.Signed);
        Assert.Equal("ann", GameUserController.Instance.UserName);
    }

    [Fact]
    public void Restart_SignsInAgain_AndLogoutIsKeptAfterARestart()
    {
        Start();
        Register("cem");
        // The restart keeps the prefs file, and the server is still running with cem's account.
        Start();
        Assert.True(Active("Main"));
        Assert.True(GameUserController.Instance.Signed);
        Assert.True(Controller.Instance.ChallengeModeIsReadyToPlay);
        Do("click Main_Settings", "click Settings_LogInOut");
        Assert.True(Active("Main"));
        Assert.False(GameUserController.Instance.Signed);
        // Logging out must survive a restart: the game starts on Main without signing in again.
        Start();
        Assert.True(Active("Main"));
        Assert.False(GameUserController.Instance.Signed);
    }

    [Fact]
    public void Profile_ShowsTheUser_UpdatesTheServer_KeepsWeeklyFigures_RefusesTakenNames()
    {
        Start();
        Do("click Main_Settings", "click Settings_Profile");
        Assert.True(Active("FirstRegOrLoginPage"));
        // The name taken is registered and then logged out, so only a different user owns it when
        // dan tries to take it below.
        Register("taken");
        Do("click Settings_LogInOut");
        Register("dan");
        Do("click Main_Challenge");
        // Hits to LeftHead win the challenge 5-0 for the player, which gives a weekly score of 5.
        PlayToFive("LeftHead");
        Do("wait 6", "click GameEnd_Main", "click Main_Settings", "click Settings_Profile");
        Assert.Equal("dan", NewApiObjects.Instance.Profile_UsernameInputField.text);
        Assert.Equal("Weekly Score: 5", NewApiObjects.Instance.Profile_WeeklyScoreText.text);
        Do("type Profile_UsernameInputField daniel", "type Profile_PasswordInputField pass9", "click Profile_Update", "wait 0.1");
        Assert.True(Active("Profile_UsernameOk"));
        Assert.True(ServerSignsIn("daniel", "pass9"));
        Do("click Profile_Back", "click Settings_Profile");
        // The update route changes only name, password, mail and country, so the weekly figures
        // stay as they were.
        Assert.Equal("Weekly Score: 5", NewApiObjects.Instance.Profile_WeeklyScoreText.text);
        Assert.Equal("Weekly Match: 1", NewApiObjects.Instance.Profile_WeeklyMatchText.text);
        Do("type Profile_EMailInputField notamail", "click Profile_Update", "wait 0.1");
        // The bad mail is turned down and the stored mail stays the same.
        Assert.True(Active("Profile_EMailError"));
        Assert.Equal("dan@mail.example", GameUserController.Instance.Mail);
        Do("type Profile_EMailInputField dan@mail.example", "type Profile_UsernameInputField taken", "click Profile_Update", "wait 0.1");
        // The server's name check skips only dan's own id, so taken, which belongs to another
        // user, is refused and the name stays daniel.
        Assert.True(Active("Profile_UsernameError"));
        Assert.Equal("daniel", GameUserController.Instance.UserName);
    }

    [Fact]
    public void Leaderboard_ListsBestFirst_ShowsARow_HidesTheInfoTitleAfterFirstUse()
    {
        Start();
        Register("low");
        Do("click Main_Challenge");
        // Hits to RightHead lose 0-5, which leaves low with a weekly score of -5, as the details
        // panel shows below.
        PlayToFive("RightHead");
        Do("wait 6", "click GameEnd_Main", "click Main_Settings", "click Settings_LogInOut");
        Register("high");
        Do("click Main_Settings", "click Settings_Leaderboard", "wait 0.1");
        Assert.True(Active("WeeklyLeaderboard"));
        Assert.True(Active("WeeklyLeaderboardInFoTitle"));
        string[] rows = Host.SceneObjects.Select(go => go.GetComponent<WeeklyLeaderboardItem>()).Where(i => i != null && i.gameObject.activeInHierarchy)
            .Select(i => i.InfoText.text).ToArray();
        // The server sorts by weekly score, highest first, then by id, so high with 0 comes before
        // low with -5; each row reads as rank-name.
        Assert.Equal(new[] { "1-high", "2-low" }, rows);
        Do("item 2");
        Assert.Equal("low", NewApiObjects.Instance.WeeklyLeaderboard_MoreInfoUserName.text);
        Assert.Equal("Weekly Score: -5", NewApiObjects.Instance.WeeklyLeaderboard_MoreInfoScore.text);
        Assert.Equal("Weekly Match: 1", NewApiObjects.Instance.WeeklyLeaderboard_MoreInfoMatch.text);
        Assert.Equal("US", NewApiObjects.Instance.WeeklyLeaderboard_MoreInfoCountry.text);
        Do("click WeeklyLeader_MoreInfoExit", "click WeeklyLeader_Exit", "click Settings_Leaderboard", "wait 0.1");
        Assert.False(Active("WeeklyLeaderboardInFoTitle"));
        // The second visit still shows only two row items, so the existing rows are used again
        // rather than added a second time.
        Assert.Equal(2, Host.SceneObjects.Count(go => go.GetComponent<WeeklyLeaderboardItem>() != null));
    }

    [Fact]
    public void Challenge_EndsWithTheGameEndPanel_SendsTheWeeklyScore_RewardedAdAddsFive()
    {
        Start();
        Do("click PrivacyTutorialPage_Ok", "click Main_Challenge");
        Assert.True(Active("ChallengeTutorialPage"));
        // Before anyone signs in, the first Challenge click shows the tutorial, and its Ok leads
        // to the register-or-login page.
        Do("click CheallengeTutorialPage_Ok");
        Assert.True(Active("FirstRegOrLoginPage"));
        Register("eva");
        Do("click Main_Challenge");
        PlayToFive("LeftHead");
        Do("wait 6");
        Assert.True(Active("GameEndPanel"));
        Assert.Equal("You WON!", Text(Field<GameObject>("GameEnd_Status")));
        Assert.Equal("Match Score: 0-5", Text(Field<GameObject>("GameEnd_MatchScore")));
        Assert.Equal("Weekly Score: 5", Text(Field<GameObject>("GameEnd_BestScore")));
        Assert.Contains("Analytics event GameEnd: Challenge=True", Printed());
        Do("click GameEnd_PlayRewarded", "wait 0.1");
        Assert.Contains("Ads: rewarded video shown: SERVER_ANDROID_REWARDED_1", Printed());
        // The rewarded ad adds five to the 5 points of the win, giving 10.
        Assert.Equal("Your Score: 10", Text(Field<GameObject>("GameEnd_Score")));
        Do("click GameEnd_Rematch", "wait 1.1");
        Assert.True(Active("BlueButtonArrow"));
        Assert.True(Controller.Instance.ChallengeMode);
        PlayToFive("RightHead");
        Do("wait 6");
        Assert.Equal("You LOST!", Text(Field<GameObject>("GameEnd_Status")));
        Do("click GameEnd_OpenLeaderBoard", "wait 0.1");
        // Only eva is registered, so Single finds exactly one row. It holds 2 matches, and a
        // weekly score of 5 after the win, the rewarded bonus and the loss.
        Assert.Equal(5, ApiCall.Instance.LiderBoardItems.Single().WeeklyScore);
        Assert.Equal(2, ApiCall.Instance.LiderBoardItems.Single().WeeklyMatch);
    }

    [Fact]
    public void Interstitial_FollowsTheServersRoundCount()
    {
        Start();
        Do("click PrivacyTutorialPage_Ok", "click Main_OnePlayer", "click Game_RightButtonPress", "wait 7");
        // The interstitial must show after the third round and not after the first two, and no
        // round may print that an ad was destroyed while on screen.
        for (int round = 1; round <= 3; round++)
        {
            Do("hit RightHead", "wait 7");
            string printed = Printed();
            Assert.Equal(round == 3, printed.Contains("Ads: interstitial shown: SERVER_ANDROID_INTERSTITIAL_1"));
            Assert.DoesNotContain("destroyed while on screen", printed);
        }
    }

    [Fact]
    public void SignedInStartWithTheServerDown_ShowsTheConnectionErrorPage()
    {
        Start();
        Register("fay");
        // StopServer also resets the host to the offline address, so the next Start is configured
        // with no server, while the prefs still hold fay's sign-in.
        StopServer();
        Start();
        Assert.True(Active("ConnectionError"));
        Assert.False(Controller.Instance.ChallengeModeIsReadyToPlay);
        Do("click ConnectionError_Main");
        Assert.True(Active("Main"));
        Do("click ConnectionError_Quit");
        Assert.True(Host.QuitRequested);
    }
}
