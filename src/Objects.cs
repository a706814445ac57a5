/*
 * Singleton holding Inspector references to scene objects: player variants, menu panels, option
 * toggles, score stars, buttons, game-end widgets, star effects, maps, the GDPR object and the
 * playing-logo walls. Other scripts reach them through SingletonComponent<Objects>.Instance or
 * Objects.Instance; GameEndTweenController switches the GameEnd_ objects and RightButton, and
 * LeftHead and RightHead clone HeadStar. Audios is the only field this class sets itself.
 */
using UnityEngine;

public class Objects : SingletonComponent<Objects>
{

    /// <summary>
    /// Headers only group fields in the Inspector; public fields are serialized there and get their
    /// values from the scene.
    /// </summary>
    [Header("Objects")]

    public GameObject PlayerRedBlue;
    public GameObject PlayerBlackBlue;
    public GameObject LeftGirlRed;
    public GameObject LeftGirlBlack;
    public GameObject LeftBoyRed;
    public GameObject LeftBoyBlack;
    public GameObject RightGirlBlue;
    public GameObject RightBoyBlue;

    [Header("Main")]

    public GameObject CameraFilter;
    public GameObject Main;
    public GameObject VersionName;
    public GameObject MainBG;
    public GameObject MainSunStar;
    /// <summary>
    /// Inside this class the name Options means this GameObject, not the Options type whose
    /// SoundEffect GameEndTweenController reads.
    /// </summary>
    public GameObject Options;
    public GameObject Game;
    public GameObject NewGame;
    public GameObject GameEndPanel;
    public GameObject WaitPanel;
    public GameObject Settings;
    public GameObject Profile;
    public GameObject Register;
    public GameObject Login;
    public GameObject WeeklyLeaderboard;
    public GameObject ConnectionError;
    public GameObject ChallengeTutorialPage;
    public GameObject PrivacyTutorial;
    public GameObject FirstRegOrLoginPage;
    public GameObject SocialPage;

    //Music and Sound
    public GameObject MusicOK;
    public GameObject MusicCancel;
    public GameObject SoundEffectOK;
    public GameObject SoundEffectCancel;

    // Map
    public GameObject IcelevelOK;
    public GameObject IcelevelCancel;
    public GameObject EndlessOK;
    public GameObject EndlessCancel;
    public GameObject WindOK;
    public GameObject WindCancel;
    public GameObject Settings_LogInLogout;

    [Header("Score")]

    public GameObject[] RightPassiveStars;
    public GameObject[] LeftPassiveStars;

    //Right Stars
    public GameObject RightStarOne;
    public GameObject RightStarTwo;
    public GameObject RightStarThree;
    public GameObject RightStarFour;
    public GameObject RightStarFive;
    //Left Stars
    public GameObject LeftStarOne;
    public GameObject LeftStarTwo;
    public GameObject LeftStarThree;
    public GameObject LeftStarFour;
    public GameObject LeftStarFive;
    // Black Stars
    public GameObject BlackStarOne;
    public GameObject BlackStarTwo;
    public GameObject BlackStarThree;
    public GameObject BlackStarFour;
    public GameObject BlackStarFive;

    //Buttons
    public GameObject RightButton;
    public GameObject LeftButton;
    public GameObject Tutorial;
    public GameObject Ready;
    public GameObject Wrestle;

    //Scores

    public GameObject RedScores;
    public GameObject BlueScores;
    public GameObject BlackScores;
    public GameObject RedWins;
    public GameObject RedWinsText;
    public GameObject BlueWins;
    public GameObject BlueWinsText;
    public GameObject BlackWins;
    public GameObject BlackWinsText;

    //Wrestle

    public GameObject UpBack;
    public GameObject DownBack;
    /// <summary>
    /// Used as a template: LeftHead and RightHead clone it at the head position and activate the
    /// clone, so the original can stay inactive.
    /// </summary>
    public GameObject HeadStar;
    public GameObject Rematch;
    public GameObject RematchText;
    public GameObject Wind;

    public GameObject BlueScore;
    public GameObject RedScore;
    public GameObject BlackScore;

    public GameObject BlackConf;
    public GameObject BlueConf;
    public GameObject RedConf;

    public GameObject BlueButtonArrow;
    public GameObject RedButtonArrow;
    public GameObject BlueArrowOkey;
    public GameObject RedArrowOkey;

    //Tutorial Text

    public GameObject GameTutorialText;

    //New Game

    public GameObject NewGameTitle;
    public GameObject NewGameImage;

    //Main

    public GameObject Main_ScoreBG;
    public GameObject Main_Score;
    public GameObject Main_OnePlayerButton;
    public GameObject Main_TwoPlayerButton;
    public GameObject Main_ChallengeButton;
    public GameObject Main_ChallengeButtonText;
    public GameObject Main_Leaderboard;
    public GameObject Main_LeaderboardText;
    public GameObject NoAds;
    public GameObject F;
    public GameObject T;
    public GameObject RateUsButton;

    //Game End

    public GameObject GameEnd_RewardedAdButton;

    public GameObject GameEnd_MatchScore;
    public GameObject GameEnd_Score;
    public GameObject GameEnd_BestScore;
    public GameObject GameEnd_Status;
    public GameObject GameEnd_MainButton;
    public GameObject GameEnd_RematchButton;
    public GameObject GameEnd_LeaderboardButton;
    public GameObject GameEnd_CloseButton;

    //Players Stars

    public GameObject[] BlueStarEffects;
    public GameObject[] RedStarEffects;
    public GameObject[] BlackStarEffects;
    public GameObject BlueStarEffect;
    public GameObject RedStarEffect;
    public GameObject BlackStarEffect;

    //Map

    public GameObject[] Maps;
    public GameObject[] IceMaps;

    //AUdio Source

    public AudioSource[] Audios;

    //GDPR

    public GameObject GDPR;

    // Playing Logo

    public GameObject[] PLayingLogowalls;

    void Start()
    {
        // Collects every AudioSource on the object named Sounds in component order, which fixed
        // indexes such as Audios[10] depend on. GameObject.Find only sees active objects; if none
        // is found it returns null and this line throws.
        Audios = GameObject.Find("Sounds").GetComponents<AudioSource>();
    }
}
