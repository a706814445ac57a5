/*
 * Drives the whole game through scripted steps (menu clicks, timed waits, head hits and key
 * presses) using helpers from GameTest, then checks which objects are active, the state of player
 * components and the log text from Printed(). Each test calls Start() first and builds its own
 * match from the main menu. The waits carry the meaning: later asserts only hold once the timed
 * screens, rounds and tweens before them have had time to run, so shortening a wait can break the
 * steps after it.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

// Wrestling, offline: the host reports a head touching the ground with `hit`.
public class PlayTests : GameTest
{
    /// <summary>
    /// Returns the first active spawned wrestler, meaning a name that starts with the side and ends
    /// in "(Clone)". First() throws if there is none, so call it only after the Wrestle phase has
    /// created the players.
    /// </summary>
    static GameObject Wrestler(string side) => Host.SceneObjects.First(go => go.activeInHierarchy && go.name.StartsWith(side) && go.name.EndsWith("(Clone)"));

    /// <summary>
    /// Follows one-player play from start to finish: the blue arrow, then the tutorial after the
    /// right button is pressed, then Ready, then Wrestle. The first hit on LeftHead gives one right
    /// star, and four more rounds bring it to five, which shows BlueWins, Rematch and the GameEnd
    /// analytics line.
    /// </summary>
    [Fact]
    public void OnePlayer_TutorialThenWrestle_BlueWinsInFive_EndsWithAnalyticsEvent()
    {
        Start();
        Do("click Main_OnePlayer", "wait 1.1");
        Assert.True(Active("Game"));
        Assert.True(Active("BlueButtonArrow"));
        Do("click Game_RightButtonPress");
        Assert.True(Active("BlueArrowOkey"));
        Do("wait 1.2");
        Assert.True(Active("Tutorial"));
        Do("wait 1.2");
        Assert.True(Active("Ready"));
        Do("wait 2.5");
        Assert.True(Active("Wrestle"));
        Do("wait 1");
        Assert.True(Controller.Instance.ReadyGame);
        Do("wait 2");
        Assert.True(BotController.Instance.Pressing);
        // In one-player mode the left wrestler's Press reads 1 while the bot is pressing.
        Assert.Equal(1, Wrestler("Left").GetComponent<LeftPlayer>().Press);

        Do("hit LeftHead");
        Assert.True(Active("RightStarOne"));
        Assert.True(Active("BlueScores"));
        Assert.True(Active("HeadStar(Clone)"));
        Do("wait 7");
        Rounds("LeftHead", 4);
        Assert.True(Active("RightStarFive"));
        Assert.True(Active("BlueWins"));
        Assert.True(Active("Rematch"));
        Assert.Contains("Analytics event GameEnd: One Player=True", Printed());
    }

    /// <summary>
    /// A hit on RightHead in one-player mode lights the black star set, not the right stars.
    /// </summary>
    [Fact]
    public void OnePlayer_BotScoresBlackStars()
    {
        Start();
        Do("click Main_OnePlayer");
        Do("click Game_RightButtonPress", "wait 9", "hit RightHead");
        Assert.True(Active("BlackStarOne"));
        Assert.True(Active("BlackScores"));
        Assert.False(Active("RightStarOne"));
    }

    /// <summary>
    /// With two players, pressing only the right button leaves the red arrow waiting and no
    /// tutorial appears. Five hits on RightHead then fill the left stars and show RedWins.
    /// </summary>
    [Fact]
    public void TwoPlayer_WaitsForBothButtons_RedWinsInFive()
    {
        Start();
        Do("click Main_TwoPlayer", "wait 1.1", "click Game_RightButtonPress", "wait 3");
        Assert.True(Active("RedButtonArrow"));
        Assert.False(Active("Tutorial"));
        Do("click Game_LeftButtonPress", "wait 1");
        Assert.True(Active("RedArrowOkey"));
        Do("wait 5");
        Rounds("RightHead", 5);
        Assert.True(Active("LeftStarFive"));
        Assert.True(Active("RedWins"));
        Assert.False(Active("BlueWins"));
        Assert.Contains("Analytics event GameEnd: Two Player=False", Printed());
    }

    /// <summary>
    /// Rematch clears the stars and leaves exactly one Left clone. Back removes every clone except
    /// the PlayingLogo ones.
    /// </summary>
    [Fact]
    public void Rematch_StartsTheSameMode_AndBackReturnsToMainWithoutPlayersOrMap()
    {
        Start();
        Do("click Main_TwoPlayer", "wait 1.1", "click Game_RightButtonPress", "click Game_LeftButtonPress", "wait 6");
        Do("hit RightHead", "wait 7", "click Game_Rematch", "wait 1.1");
        Assert.True(Active("LeftButton"));
        Assert.False(Active("LeftStarOne"));
        Assert.Single(Host.SceneObjects, go => go.name.StartsWith("Left") && go.name.EndsWith("(Clone)"));
        Do("click Game_BackButton");
        Assert.True(Active("Main"));
        Assert.DoesNotContain(Host.SceneObjects, go => go.name.EndsWith("(Clone)") && !go.name.StartsWith("PlayingLogo"));
    }

    /// <summary>
    /// With Endless on, six scored rounds show the number "6" instead of stars, no win screen
    /// appears, and ReadyGame stays true.
    /// </summary>
    [Fact]
    public void Endless_CountsPastFiveWithoutAWin()
    {
        Start();
        Do("click Main_Settings", "click Settings_Options", "click Options_Endless", "click Main_OnePlayer");
        Do("click Game_RightButtonPress", "wait 7");
        Rounds("LeftHead", 6);
        Assert.Equal("6", Text(Field<GameObject>("BlueScore")));
        Assert.True(Active("BlueScore"));
        Assert.False(Active("RightStarOne"));
        Assert.False(Active("BlueWins"));
        Assert.True(Controller.Instance.ReadyGame);
    }

    /// <summary>
    /// Wind shows its text, and one second later at least one body is moving outward: the left one
    /// with negative x or the right one with positive x.
    /// </summary>
    [Fact]
    public void Wind_ShowsItsTextAndPushesABody()
    {
        Start();
        Do("click Main_Settings", "click Settings_Options", "click Options_Wind", "click Main_OnePlayer");
        Do("click Game_RightButtonPress", "wait 6");
        Assert.True(Active("Wind"));
        Assert.EndsWith("WIND", Text(Field<GameObject>("Wind")));
        Do("wait 1");
        Vector2 left = Wrestler("Left").GetComponent<LeftPlayer>().BodyRb.velocity, right = Wrestler("Right").GetComponent<RightPlayer>().BodyRb.velocity;
        Assert.True(left.x < 0 || right.x > 0);
    }

    [Fact]
    public void IceMaps_AreDrawnWithABlueCamera_OnlyWhenTheOptionIsOn()
    {
        Start();
        // A fixed seed makes the map sequence repeat from run to run, so the counts of distinct
        // maps are stable.
        Random.InitState(1);
        var maps = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 60; i++)
        {
            Do("click Main_OnePlayer", "wait 0.1");
            string map = Host.SceneObjects.First(go => go.name.Contains("Map") && go.name.EndsWith("(Clone)")).name;
            maps.Add(map);
            // The camera's green channel is 219/255 on maps named Ice and 199/255 on all others,
            // compared to three decimal places.
            Assert.Equal((map.StartsWith("Ice") ? 219 : 199) / 255f, Camera.main.backgroundColor.g, 3);
            Do("click Game_BackButton");
        }
        Assert.Equal(6, maps.Count);
        // With this option toggled, no IceMap is ever spawned and only three distinct maps appear
        // in thirty tries.
        Do("click Main_Settings", "click Settings_Options", "click Options_Icelevels");
        maps.Clear();
        for (int i = 0; i < 30; i++)
        {
            Do("click Main_OnePlayer", "wait 0.1");
            Assert.DoesNotContain(Host.SceneObjects, go => go.name.StartsWith("IceMap"));
            maps.Add(Host.SceneObjects.First(go => go.name.StartsWith("Map") && go.name.EndsWith("(Clone)")).name);
            Do("click Game_BackButton");
        }
        Assert.Equal(3, maps.Count);
    }

    /// <summary>
    /// W drives the left press and UpArrow the right. K sets the right press to 3 and turns off the
    /// RightLeg motor. Q shows the game-end main button and A hides it again.
    /// </summary>
    [Fact]
    public void Keyboard_MovesTheWrestlers_AndQAOpenAndCloseTheGameEndButtons()
    {
        Start();
        Do("click Main_TwoPlayer", "wait 1.1", "click Game_RightButtonPress", "click Game_LeftButtonPress", "wait 6");
        var left = Wrestler("Left").GetComponent<LeftPlayer>();
        var right = Wrestler("Right").GetComponent<RightPlayer>();
        Do("press W");
        Assert.Equal(1, left.Press);
        Do("release W");
        Assert.Equal(0, left.Press);
        Do("press UpArrow");
        Assert.Equal(1, right.Press);
        Do("press K");
        Assert.Equal(3, right.Press);
        Assert.False(GameObject.Find("RightLeg").GetComponent<HingeJoint2D>().useMotor);
        Do("press Q");
        Assert.True(Field<GameObject>("GameEnd_MainButton").activeSelf);
        Do("press A");
        Assert.False(Field<GameObject>("GameEnd_MainButton").activeSelf);
    }

    [Fact]
    public void Interstitial_IsShownAfterTheConfiguredNumberOfGames()
    {
        Start();
        for (int game = 1; game <= 2; game++)
        {
            Do("click Main_OnePlayer");
            PlayToFive("LeftHead");
            // The interstitial with this id is logged only in the second game. The generic
            // interstitial line is still expected after Rematch and Back in every game.
            Assert.Equal(game == 2, Printed().Contains("Ads: interstitial shown: ADMOB_ANDROID_INTERSTITIAL_ID_1"));
            Do("click Game_Rematch", "click Game_BackButton");
            Assert.Contains("Ads: interstitial shown", Printed());
        }
    }

    /// <summary>
    /// Checks effect timing. After 7 s the sun star has rotated and the camera sits on the left arm
    /// at z = -12. Half a second after a hit, the score star has turned, the score text has moved
    /// left and the field of view is below 95. The head star still exists at 3.3 s, is gone by 3.6
    /// s, and by 5.6 s the field of view is back at 95.
    /// </summary>
    [Fact]
    public void Effects_HeadStarGoesAfterItsTime_StarsTurn_CameraZoomsAndFollowsTheArm()
    {
        Start();
        Transform sun = Field<GameObject>("MainSunStar").transform;
        float sunBefore = sun.rotation.eulerAngles.z;
        Do("click Main_OnePlayer", "click Game_RightButtonPress", "wait 7");
        Assert.NotEqual(sunBefore, sun.rotation.eulerAngles.z);
        Vector3 arm = GameObject.Find("LeftArm").transform.position;
        Assert.True((Camera.main.transform.position - new Vector3(arm.x, arm.y, -12)).magnitude < 0.1f, Camera.main.transform.position + " " + arm);
        Do("hit LeftHead");
        GameObject star = GameObject.Find("HeadStar(Clone)");
        Transform scoreStar = Field<GameObject[]>("BlueStarEffects")[0].transform, scoreText = Field<GameObject>("BlueScores").transform;
        float scoreTextX = scoreText.position.x;
        Do("wait 0.5");
        Assert.True(scoreStar.rotation.eulerAngles.z > 1);
        Assert.True(scoreText.position.x < scoreTextX);
        Assert.True(Camera.main.fieldOfView < 95);
        Assert.True(star != null);
        Do("wait 2.8");
        Assert.True(star != null);
        Do("wait 0.3");
        Assert.True(star == null);
        Do("wait 2");
        Assert.Equal(95, Camera.main.fieldOfView, 1);
    }
}
