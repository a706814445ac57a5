/*
 * Drives the game's menus through GameTest with no server started, so the game is configured with
 * the offline host and its online calls cannot succeed. Each test starts the game with Start,
 * sends click, type, hit, press and wait commands through Do, and checks which objects are active,
 * what Printed returns, and what PlayerPrefs, Options or the game's singletons hold. Printed
 * empties its buffer on each call, so a test reads it once after a group of commands, or calls it
 * to discard output it does not want to check.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus with the server down: the game runs offline, as its scripts allow.
public class MenuTests : GameTest
{
    [Fact]
    public void FirstStart_ShowsWaitThenPrivacy_SavesDefaultOptions_RegistersPush()
    {
        // Start(0) runs no extra seconds after the first step, so WaitPanel is still up; one more
        // second of Host.Run replaces it with the privacy tutorial.
        Start(0);
        Assert.True(Active("WaitPanel"));
        Assert.Contains("Push: registered app", Printed());
        Host.Run(1);
        Assert.True(Active("PrivacyTutorial"));
        Assert.False(Active("WaitPanel"));
        Assert.Equal("1.0.0", Text(Field<GameObject>("VersionName")));
        Assert.Equal("True", PlayerPrefs.GetString("music"));
        Assert.Equal("False", PlayerPrefs.GetString("endless"));
        // The reload comes before these two reads, so they check what PlayerPrefs holds after
        // loading again, not only values set during this run.
        PlayerPrefs.Reload();
        Assert.Equal("true", PlayerPrefs.GetString("first"));
        Assert.Equal("True", PlayerPrefs.GetString("icelevel"));
    }

    [Fact]
    public void PrivacyPage_OpensBothAddresses_ThenMainWithPlayingLogo()
    {
        // The default one second of Start is enough to get past WaitPanel to the privacy page, as
        // the first test shows.
        Start();
        Do("click PrivacyTutorialPage_GDPR", "click PrivacyTutorialPage_OpenPrivacy");
        string printed = Printed();
        Assert.Contains("OpenURL: https://data-privacy.example/Game", printed);
        Assert.Contains("OpenURL: http://studio-site.example/Home/Privacy", printed);
        Do("click PrivacyTutorialPage_Ok");
        Assert.True(Active("Main"));
        Assert.True(Active("PlayingLogo(Clone)"));
    }

    [Fact]
    public void Options_MarksFollowToggles_MusicStops_ValuesKeptAfterRestart()
    {
        Start();
        Do("click Main_Settings", "click Settings_Options");
        Assert.True(Active("Options"));
        Assert.True(Active("MusicOK"));
        // The first audio source is taken as the music; its isPlaying follows the Music toggle.
        AudioSource music = Objects.Instance.Audios[0];
        Assert.True(music.isPlaying);
        Do("click Options_Music", "click Options_Wind", "click Options_Icelevels");
        Assert.True(Active("MusicCancel"));
        Assert.False(Active("MusicOK"));
        Assert.True(Active("WindOK"));
        Assert.True(Active("IcelevelCancel"));
        Assert.False(music.isPlaying);
        Do("click Options_Back");
        Assert.True(Active("Settings"));

        // A second Start uses the same prefs file, so the toggles set above must come back; the
        // audio source is looked up again because the earlier reference belongs to the scene built
        // before.
        Start();
        Assert.False(Options.Music);
        Assert.True(Options.Wind);
        Assert.False(Options.IceLevel);
        Assert.True(Options.SoundEffect);
        Assert.False(Objects.Instance.Audios[0].isPlaying);
        Do("click Main_Settings", "click Settings_Options", "click Options_Music");
        Assert.True(Active("MusicOK"));
        Assert.True(Objects.Instance.Audios[0].isPlaying);
    }

    [Fact]
    public void PlayingLogo_BotsPress_AndRespawnAfterAHeadOrBootTouchesTheGround()
    {
        Start();
        Do("click PrivacyTutorialPage_Ok");
        GameObject logo = GameObject.Find("PlayingLogo(Clone)");
        var left = logo.GetComponentInChildren<LeftPlayer>();
        bool pressed = false;
        // Steps one frame at a time for at most 100 frames, so the test fails if the left bot
        // never presses within that time.
        for (int i = 0; i < 100 && !pressed; i++)
        {
            Host.Step();
            pressed = left.Press == 1;
        }
        Assert.True(pressed);
        Do("hit LeftHead");
        // The logo is compared with == null, the UnityEngine.Object comparison that reports a
        // destroyed object as null.
        Assert.True(logo == null);
        Do("wait 1");
        GameObject again = GameObject.Find("PlayingLogo(Clone)");
        Assert.True(again != null);
        // A boot touching the ground also ends the logo game, and a new clone takes its place
        // after the wait.
        Do("hit RightBoot");
        Do("wait 1");
        Assert.True(again == null);
        Assert.True(Active("PlayingLogo(Clone)"));
    }

    [Fact]
    public void Exit_WithoutPromo_Quits_AndConnectionErrorOffersMainAndQuit()
    {
        Start();
        // With no server, Challenge leads to the connection error page instead of a game.
        Do("click PrivacyTutorialPage_Ok", "click Main_Challenge");
        Assert.True(Active("ConnectionError"));
        Do("click ConnectionError_Main");
        Assert.True(Active("Main"));
        // Exit quits at once here, since no promo came from the server; in OnlineTests the same
        // click opens the NewGame panel.
        Do("click Main_Exit");
        Assert.Contains("Application.Quit", Printed());
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SocialAndShare_OpenTheirAddresses_AndPrintTheShareIntent()
    {
        Start();
        Do("click PrivacyTutorialPage_Ok", "click Main_Settings", "click Settings_Social");
        Assert.True(Active("SocialPage"));
        Do("click Social_Facebook", "click Social_Twitter", "click Social_RateUs", "click Social_Back");
        Assert.True(Active("Settings"));
        string printed = Printed();
        Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php?u=", printed);
        Assert.Contains("OpenURL: https://twitter.com/intent/tweet?url=", printed);
        Assert.Contains("OpenURL: market://details?id=", printed);
        // Three buttons run before one Printed read, so the store search and the share intent
        // lines are both in the same text.
        Do("click Main_MoreGames", "click Main_FacebookShare", "click Main_GeneralShareUS");
        printed = Printed();
        Assert.Contains("OpenURL: market://search?q=pname:", printed);
        Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser(android.content.Intent { setAction(android.content.Intent.ACTION_SEND); setType(text/plain);", printed);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, eg. body text) }, Share Via))", printed);
    }

    [Fact]
    public void RateUs_SavesTheAnswer_AndYesOpensTheStore()
    {
        Start();
        // The rate panel is clicked straight after Start, without the privacy page's Ok.
        Do("click RateUS_Never");
        Assert.True(Active("Main"));
        PlayerPrefs.Reload();
        Assert.Equal("never", PlayerPrefs.GetString("rate"));
        Do("click RateUS_Later");
        Assert.Equal("later", PlayerPrefs.GetString("rate"));
        // Discards everything printed so far, so the store address found below can only come from
        // the Yes click.
        Printed();
        Do("click RateUS_Yes");
        Assert.Equal("yes", PlayerPrefs.GetString("rate"));
        Assert.Contains("OpenURL: market://search?q=pname:", Printed());
    }

    [Fact]
    public void LoginStatus_EnablesAndLightsOrGreysTheSignedInButtons()
    {
        Start();
        Do("click Login_Status false");
        Assert.True(Active("Main"));
        Assert.False(Field<GameObject>("NoAds").GetComponent<Button>().enabled);
        Assert.False(Field<GameObject>("F").GetComponent<Button>().enabled);
        // A precision of 3 compares after rounding to three decimals: 55/255 is about 0.2157,
        // which rounds to 0.216.
        Assert.Equal(55 / 255f, Field<GameObject>("T").GetComponent<TMPro.TextMeshProUGUI>().color.a, 3);
        Do("click Login_Status true");
        Assert.True(Field<GameObject>("Main_ChallengeButton").GetComponent<Button>().enabled);
        Assert.True(Field<GameObject>("T").GetComponent<Button>().enabled);
        // 174/255 is about 0.6824 and must match 0.682 after rounding.
        Assert.Equal(174 / 255f, Field<GameObject>("NoAds").GetComponent<TMPro.TextMeshProUGUI>().color.g, 3);
    }
}
