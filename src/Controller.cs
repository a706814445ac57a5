/*
 * Runs a match between a right-side and a left-side character whose arms are joined by a hinge,
 * from loading saved options to announcing the winner. Start reads or seeds the persisted options.
 * StartOnePlayer or StartTwoPlayer then launches the StartGame coroutine, which builds a map,
 * spawns both characters, waits for each human side to press once, counts down and opens input.
 * Button handlers pass presses to the spawned players only while ReadyButton is set. The public
 * RightScores and LeftScores, which nothing in this class calls, start AfterScore; it either
 * respawns for the next round or, outside Endless mode, hands over to AfterWins once a side
 * reaches five points. The flags ReadyButton, ReadyGame and stopGame and the stored coroutine
 * handles are shared by all these steps, and StopTweens and StopGame tear a match down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

/// <summary>
/// Scene-wide single instance that other scripts reach through
/// SingletonComponent&lt;Controller&gt;.Instance. Scene objects it toggles are fetched from the
/// Objects singleton each time rather than cached, except the score and wind texts cached in Start.
/// </summary>
public class Controller : SingletonComponent<Controller>
{
    [HideInInspector]
    public int AdStatus;
    /// <summary>
    /// Gates the press and release handlers. It is set only when the countdown in StartGame or
    /// AfterScore ends, and cleared while a round is being set up and as soon as a point is scored.
    /// </summary>
    [HideInInspector]
    public bool ReadyButton;    
    /// <summary>
    /// Gates RightScores and LeftScores so that only the first point of a round is counted.
    /// AfterScore clears it before it first yields, which is before StartCoroutine returns to the
    /// scoring method.
    /// </summary>
    [HideInInspector]
    public bool ReadyGame;
    /// <summary>
    /// When set, a won match ends on the GameEnd panel with a weekly score and no rematch buttons,
    /// and StartGame does not switch to the numeric Endless score display.
    /// </summary>
    [HideInInspector]
    public bool ChallengeMode;
    /// <summary>
    /// Set by both start methods and cleared when the first round's countdown ends. While it is
    /// set, a press on either button also marks that side as ready for StartGame's wait loop.
    /// </summary>
    [HideInInspector]
    public bool FirstPlay;
    [HideInInspector]
    public bool ChallengeModeIsReadyToPlay;
    [HideInInspector]
    public bool RegBefore;

    // Values
    int score;
    /// <summary>
    /// Points in the current match. StartGame and StopGame reset them, and a value of 5 ends the
    /// match unless Endless is on.
    /// </summary>
    int rightScore;
    int leftScore;
    /// <summary>
    /// Matches finished since launch. AfterWins uses it with AndroidAdAfterGameTime to space out
    /// interstitial ads.
    /// </summary>
    int gameCount;
    /// <summary>
    /// Points scored since the last match win. AfterScore uses it with AndroidAdInGameTime, and
    /// AfterWins resets it.
    /// </summary>
    int gameRoundCount; 

    /// <summary>
    /// Set by each start method and cleared after StartGame shows the tutorial once, so rounds
    /// started by AfterScore never show it.
    /// </summary>
    bool showTutorial;
    /// <summary>
    /// Chooses whether scoring passes Game.OnePlayer or Game.TwoPlayer on to the star and
    /// AfterScore logic.
    /// </summary>
    bool isOnePlayer;
    /// <summary>
    /// Set by StopTweens and cleared by StartGame. While it is set, SpawnChars, ReleaseChars and
    /// the respawn in AfterScore do nothing, and the WindOperation loop exits.
    /// </summary>
    bool stopGame;
    /// <summary>
    /// Loop flag for the camera-target retry in SpawnChars.
    /// </summary>
    bool findArm;
    /// <summary>
    /// Records whether SpawnChars picked the girl prefab for each side. The voice-clip methods read
    /// it to choose audio indexes.
    /// </summary>
    bool rightWoman;
    bool leftWoman;
    /// <summary>
    /// Set by OpenMap when the chosen index falls in the IceMaps range.
    /// </summary>
    bool iceMap;
    bool playerButtonsReady;
    /// <summary>
    /// Set by RightPress and LeftPress only while FirstPlay is true. StartGame polls them to learn
    /// that a side has confirmed.
    /// </summary>
    bool rightButtonReady;
    bool leftButtonReady;
    
    /// <summary>
    /// Components on the currently spawned characters. They are set to null before every respawn
    /// and teardown, so the button handlers and wind ticks skip them between spawns.
    /// </summary>
    RightPlayer rightPlayer;
    LeftPlayer leftPlayer;

    // Positions
    Vector3 playerPosition;

    // Objects
    GameObject tempPlayerObjectRight;
    /// <summary>
    /// Character instances for the current round. Each round destroys them and replaces them.
    /// </summary>
    GameObject tempPlayerObjectLeft;
    /// <summary>
    /// Map instance from OpenMap. It is destroyed before a new map is made and on StopGame.
    /// </summary>
    GameObject tempMap;

    // Enums
    Game currentGame;

    // Wind
    Vector2 windRight;
    /// <summary>
    /// Velocity added to a character body on each wind tick: 8 units to the right for the right
    /// side, 8 to the left for the left side.
    /// </summary>
    Vector2 windLeft;
    /// <summary>
    /// Delay between wind ticks. WindOperation sets it from the wind level, from 0.5 s at Level1
    /// down to 0.1 s at Level5.
    /// </summary>
    float windSec;
    TextMeshProUGUI WindText;

    // Score UI Texts
    TextMeshProUGUI BlueScore;
    /// <summary>
    /// BlueScore shows the right side. RedScore shows the left side in two-player and BlackScore
    /// shows it in one-player. LeftScores writes both, and StartGame decides which one is visible.
    /// </summary>
    TextMeshProUGUI RedScore;
    TextMeshProUGUI BlackScore;

    // IEnumerators
    IEnumerator WindEnumerator;
    /// <summary>
    /// Handles kept so that StopGame, StopTweens, StopWind and OpenWind can stop the exact
    /// coroutine instance that is running.
    /// </summary>
    IEnumerator StartGameEnumerator;
    IEnumerator AfterScoreEnumerator;
    IEnumerator CameraEffect;
    IEnumerator CameraZoom;

    /// <summary>
    /// Startup order matters: options are loaded or seeded before SetTime and the user start, and
    /// the cached texts and the idle wind handle must exist before any match begins.
    /// </summary>
    private void Start()
    {
        // Start Loading Panel //

        SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.WaitPanel);
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Set Defaults //

        playerPosition = Vector3.zero;
        // Opposite x velocities; the y component is 0, so wind only pushes sideways.
        windRight = new Vector2(8, 0);
        windLeft = new Vector2(-8, 0);

        // Read All Data Relevant //

        if (DataIO.ReadDataStr("first") == "true")
        {
            ReadOptions();
        }
        else
        {
            DataIO.AddStr("first", "true");
            DataIO.AddStr("reg", "false");
            DataIO.AddStr("signed", "false");
            // SetDefaultSettings also fills the static Options, so the options UI below reflects
            // the defaults.
            SetDefaultSettings();
            SingletonComponent<UIController>.Instance.SetOptionsUI();
            DataIO.DataSave();
            UserIO.SetUpUserData();
        }
        // Starts at normal play speed: time scale 1.1 and field of view 95.
        SetTime(true);

        // Call User Start //
        SingletonComponent<GameUserController>.Instance._Start();

        // Set Version Name //
        SingletonComponent<Objects>.Instance.VersionName.GetComponent<TextMeshProUGUI>().text = Application.version;

        // Set Texts //
        WindText = SingletonComponent<Objects>.Instance.Wind.GetComponent<TextMeshProUGUI>();
        BlueScore = SingletonComponent<Objects>.Instance.BlueScore.GetComponent<TextMeshProUGUI>();
        RedScore = SingletonComponent<Objects>.Instance.RedScore.GetComponent<TextMeshProUGUI>();
        BlackScore = SingletonComponent<Objects>.Instance.BlackScore.GetComponent<TextMeshProUGUI>();

        // Wind Enumerators //
        WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Right);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Sets Press to 1 on the right character only after the countdown, while the first round's
    /// setup uses the same press as a readiness signal.
    /// </summary>
    public void RightPress()
    {        
        if (ReadyButton && rightPlayer != null)
        {
            rightPlayer.Press = 1;
        }
        if (FirstPlay)
        {
            rightButtonReady = true;
        }
        // The bot is told about every right-side press, even while ReadyButton is false.
        SingletonComponent<BotController>.Instance.Pressing = true;
    }

    /// <summary>
    /// Sets Press back to 0. AfterScore also writes 3 to both players when a point ends, so Press
    /// is not limited to 0 and 1.
    /// </summary>
    public void RightRelease()
    {
        if (ReadyButton && rightPlayer != null)
        {
            rightPlayer.Press = 0;
        }
        SingletonComponent<BotController>.Instance.Pressing = false;
    }

    /// <summary>
    /// Same gating as RightPress, but the bot is not notified. In one-player StartGame never
    /// activates LeftButton.
    /// </summary>
    public void LeftPress()
    {
        if (ReadyButton && leftPlayer != null)
        {
            leftPlayer.Press = 1;
        }
        if (FirstPlay)
        {
            leftButtonReady = true;
        }
    }

    public void LeftRelease()
    {
        if (ReadyButton && leftPlayer != null)
        {
            leftPlayer.Press = 0;
        }
    }

    /// <summary>
    /// PlayerPrefs.DeleteAll wipes every key before the five options are written. Values are stored
    /// as bool.ToString() output, "True" or "False", which is the exact form ReadOptions compares
    /// against.
    /// </summary>
    public void SetDefaultSettings()
    {
        PlayerPrefs.DeleteAll();

        DataIO.AddStr(Option.music.ToString(), true.ToString());
        DataIO.AddStr(Option.soundeffect.ToString(), true.ToString());
        DataIO.AddStr(Option.icelevel.ToString(), true.ToString());
        DataIO.AddStr(Option.endless.ToString(), false.ToString());
        DataIO.AddStr(Option.wind.ToString(), false.ToString());
        DataIO.DataSave();

        // Mirrors the saved defaults into the static Options that the rest of the game reads.
        Options.Music = true;
        Options.SoundEffect = true;
        Options.IceLevel = true;
        Options.Endless = false;
        Options.Wind = false;
    }

    /// <summary>
    /// Each option is true only when the stored string equals "True". A missing key or any other
    /// text, such as a lowercase "true", reads as false.
    /// </summary>
    public void ReadOptions()
    {
        if (DataIO.ReadDataStr(Option.music.ToString()) == true.ToString())
        {
            Options.Music = true;
        }
        else
        {
            Options.Music = false;
        }

        if (DataIO.ReadDataStr(Option.soundeffect.ToString()) == true.ToString())
        {
            Options.SoundEffect = true;
        }
        else
        {
            Options.SoundEffect = false;
        }

        if (DataIO.ReadDataStr(Option.icelevel.ToString()) == true.ToString())
        {
            Options.IceLevel = true;
        }
        else
        {
            Options.IceLevel = false;
        }

        if (DataIO.ReadDataStr(Option.endless.ToString()) == true.ToString())
        {
            Options.Endless = true;            
        }
        else
        {
            Options.Endless = false;
        }

        if (DataIO.ReadDataStr(Option.wind.ToString()) == true.ToString())
        {
            Options.Wind = true;
        }
        else
        {
            Options.Wind = false;
        }

        // Audios[0] is the track the Music option controls, and WriteOptions starts or stops it
        // too.
        if (Options.Music)
        {
            SingletonComponent<Objects>.Instance.Audios[0].Play();
        }
    }

    /// <summary>
    /// Persists the current Options and brings music playback in line with them. The isPlaying
    /// checks keep the track from restarting when it is already on and avoid calling Stop when it
    /// is already off.
    /// </summary>
    public void WriteOptions()
    {
        DataIO.AddStr(Option.music.ToString(), Options.Music.ToString());
        DataIO.AddStr(Option.soundeffect.ToString(), Options.SoundEffect.ToString());
        DataIO.AddStr(Option.icelevel.ToString(), Options.IceLevel.ToString());
        DataIO.AddStr(Option.endless.ToString(), Options.Endless.ToString());
        DataIO.AddStr(Option.wind.ToString(), Options.Wind.ToString());
        DataIO.DataSave();

        if (Options.Music)
        {
            if (!SingletonComponent<Objects>.Instance.Audios[0].isPlaying)
                SingletonComponent<Objects>.Instance.Audios[0].Play();
        }
        else
        {
            if (SingletonComponent<Objects>.Instance.Audios[0].isPlaying)
                SingletonComponent<Objects>.Instance.Audios[0].Stop();
        }
    }    

    /// <summary>
    /// The flags are set before the coroutine starts, because StartGame reads FirstPlay and
    /// showTutorial.
    /// </summary>
    public void StartOnePlayer()
    {
        OpenPassiveStars();
        currentGame = Game.OnePlayer;
        FirstPlay = true;
        showTutorial = true;
        isOnePlayer = true;
        // Hides every active element of the Game panel; StartGame then shows only the buttons and
        // score UI the mode needs.
        ClearScreen();
        SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Game);
        SingletonComponent<Objects>.Instance.UpBack.SetActive(true);

        // Start Game Things //
        StartGameEnumerator = StartGame(Game.OnePlayer);
        StartCoroutine(StartGameEnumerator);
        // The bot runs only in one-player; the two-player path never starts it.
        SingletonComponent<BotController>.Instance.StartBot(); 
    }

    public void StartTwoPlayer()
    {
        OpenPassiveStars();
        currentGame = Game.TwoPlayer;
        FirstPlay = true;
        showTutorial = true;
        isOnePlayer = false;
        ClearScreen();
        SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Game);
        SingletonComponent<Objects>.Instance.UpBack.SetActive(true);

        // Start Game Things //
        StartGameEnumerator = StartGame(Game.TwoPlayer);
        StartCoroutine(StartGameEnumerator);        
    }

    /// <summary>
    /// Replays the mode in currentGame. Any value other than OnePlayer starts two-player.
    /// </summary>
    public void ReMatch()
    {
        SingletonComponent<Objects>.Instance.UpBack.SetActive(true);
        if (currentGame == Game.OnePlayer)
        {
            StartOnePlayer();
        }
        else
        {
            StartTwoPlayer();
        }
    }

    /// <summary>
    /// DOTween.KillAll stops every running tween, not only this class's. Setting stopGame lets the
    /// pending coroutines and the wind loop wind down without respawning characters.
    /// </summary>
    public void StopTweens()
    {
        SingletonComponent<CameraFollow>.Instance.StopZoomTween();
        DOTween.KillAll();
        stopGame = true;
        if (CameraEffect != null)
            StopCoroutine(CameraEffect);
        if (CameraZoom != null)
            StopCoroutine(CameraZoom);
    }

    /// <summary>
    /// Returns the scene to its idle state after a match. It does not set stopGame itself; that
    /// flag comes from StopTweens.
    /// </summary>
    public void StopGame()
    {
        SetTime(true);
        SingletonComponent<Objects>.Instance.CameraFilter.SetActive(false);
        SingletonComponent<CameraFollow>.Instance.ChangeColor(CameraColor.yellow);
        // Coroutines are stopped before the map and characters are destroyed, so none of them
        // resumes and touches removed objects.
        if (StartGameEnumerator != null)
            StopCoroutine(StartGameEnumerator);
        if (AfterScoreEnumerator != null)
            StopCoroutine(AfterScoreEnumerator);        
        StopWind();
        Destroy(tempMap);
        ClearScreen();
        StopApplause();
        SingletonComponent<Objects>.Instance.RedConf.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueConf.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackConf.SetActive(false);
        // The score reset, bot stop and camera reset run only if at least one character exists.
        if (tempPlayerObjectRight != null || tempPlayerObjectLeft != null)
        {
            rightScore = 0;
            leftScore = 0;
            // References are cleared first so the handlers and wind ticks stop using the
            // characters. DestroyImmediate removes them at once instead of at the end of the
            // frame.
            rightPlayer = null;
            leftPlayer = null;
            DestroyImmediate(tempPlayerObjectRight);
            DestroyImmediate(tempPlayerObjectLeft);
            SingletonComponent<BotController>.Instance.StopBot();            
            // Returns the camera to a fixed start position at z = -12.
            SingletonComponent<CameraFollow>.Instance.gameObject.GetComponent<Transform>().position = new Vector3(0, 0, -12);
        }
    }

    /// <summary>
    /// GetComponentsInChildren also returns the Game object's own RectTransform and, by default,
    /// only active objects, so the panel itself is hidden too. The start methods call Panel(Game)
    /// after this.
    /// </summary>
    public void ClearScreen()
    {
        RectTransform[] children = SingletonComponent<Objects>.Instance.Game.GetComponentsInChildren<RectTransform>();
        foreach (var child in children)
        {
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// All three effect arrays are indexed with RedStarEffects.Length, so BlueStarEffects and
    /// BlackStarEffects must be at least that long.
    /// </summary>
    public void AllStarsOff()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RedStarEffects.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RedStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlueStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlackStarEffects[i].SetActive(false);
        }
        SingletonComponent<Objects>.Instance.RightStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.RightStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.LeftStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.LeftStarFive.SetActive(false);

        SingletonComponent<Objects>.Instance.BlackStarOne.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarTwo.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarThree.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFour.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarFive.SetActive(false);

        // The single Endless-mode effects are switched off too, so this resets both star layouts.
        SingletonComponent<Objects>.Instance.BlueStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.RedStarEffect.SetActive(false);
        SingletonComponent<Objects>.Instance.BlackStarEffect.SetActive(false);
    }

    /// <summary>
    /// LeftPassiveStars is indexed with RightPassiveStars.Length and must be at least as long.
    /// </summary>
    public void OpenPassiveStars()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RightPassiveStars.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RightPassiveStars[i].SetActive(true);
            SingletonComponent<Objects>.Instance.LeftPassiveStars[i].SetActive(true);
        }
    }

    public void ClosePassiveStars()
    {
        for (int i = 0; i < SingletonComponent<Objects>.Instance.RightPassiveStars.Length; i++)
        {
            SingletonComponent<Objects>.Instance.RightPassiveStars[i].SetActive(false);
            SingletonComponent<Objects>.Instance.LeftPassiveStars[i].SetActive(false);
        }
    }

    /// <summary>
    /// A right-side point plays the left character's voice clip. Stars are updated before the text,
    /// and the star logic reads rightScore, so the increment must come first.
    /// </summary>
    public void RightScores()
    {
        if (ReadyGame)
        {
            PlayAyyLeft();
            rightScore++;
            IncreaseRightStars();
            BlueScore.text = rightScore.ToString();
            if (isOnePlayer)
            {
                AfterScoreEnumerator = AfterScore(Player.right, Game.OnePlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
            else
            {
                AfterScoreEnumerator = AfterScore(Player.right, Game.TwoPlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
        }
    }

    /// <summary>
    /// Both left-side texts get the new value, and only the one made visible by StartGame shows it.
    /// </summary>
    public void LeftScores()
    {
        if (ReadyGame)
        {
            PlayAyyRight();
            leftScore++;
            RedScore.text = leftScore.ToString();
            BlackScore.text = leftScore.ToString();
            if (isOnePlayer)
            {
                IncreaseLeftStars(Game.OnePlayer);
                AfterScoreEnumerator = AfterScore(Player.left, Game.OnePlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
            else
            {
                IncreaseLeftStars(Game.TwoPlayer);
                AfterScoreEnumerator = AfterScore(Player.left, Game.TwoPlayer);
                StartCoroutine(AfterScoreEnumerator);
            }
        }        
    }

    /// <summary>
    /// A score of n from 1 to 5 turns on star n and BlueStarEffects[n - 1]; for example, rightScore
    /// 3 lights RightStarThree and BlueStarEffects[2]. Any other value turns every star off. In
    /// Endless mode the single BlueStarEffect is shown instead.
    /// </summary>
    public void IncreaseRightStars()
    {
        if (!Options.Endless)
        {
            switch (rightScore)
            {
                case 1:
                    SingletonComponent<Objects>.Instance.RightStarOne.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[0].SetActive(true);
                    break;
                case 2:
                    SingletonComponent<Objects>.Instance.RightStarTwo.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[1].SetActive(true);
                    break;
                case 3:
                    SingletonComponent<Objects>.Instance.RightStarThree.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[2].SetActive(true);
                    break;
                case 4:
                    SingletonComponent<Objects>.Instance.RightStarFour.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[3].SetActive(true);
                    break;
                case 5:
                    SingletonComponent<Objects>.Instance.RightStarFive.SetActive(true);
                    SingletonComponent<Objects>.Instance.BlueStarEffects[4].SetActive(true);
                    break;
                default:
                    AllStarsOff();
                    break;
            }
        }
        else
        {
            SingletonComponent<Objects>.Instance.BlueStarEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Same mapping as IncreaseRightStars, but one-player uses the black stars and effects and
    /// two-player uses the red (left) ones.
    /// </summary>
    public void IncreaseLeftStars(Game game)
    {
        if (!Options.Endless)
        {
            if (game == Game.OnePlayer)
            {
                switch (leftScore)
                {
                    case 1:
                        SingletonComponent<Objects>.Instance.BlackStarOne.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[0].SetActive(true);
                        break;
                    case 2:
                        SingletonComponent<Objects>.Instance.BlackStarTwo.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[1].SetActive(true);
                        break;
                    case 3:
                        SingletonComponent<Objects>.Instance.BlackStarThree.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[2].SetActive(true);
                        break;
                    case 4:
                        SingletonComponent<Objects>.Instance.BlackStarFour.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[3].SetActive(true);
                        break;
                    case 5:
                        SingletonComponent<Objects>.Instance.BlackStarFive.SetActive(true);
                        SingletonComponent<Objects>.Instance.BlackStarEffects[4].SetActive(true);
                        break;
                    default:
                        AllStarsOff();
                        break;
                }
            }
            else
            {
                switch (leftScore)
                {
                    case 1:
                        SingletonComponent<Objects>.Instance.LeftStarOne.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[0].SetActive(true);
                        break;
                    case 2:
                        SingletonComponent<Objects>.Instance.LeftStarTwo.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[1].SetActive(true);
                        break;
                    case 3:
                        SingletonComponent<Objects>.Instance.LeftStarThree.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[2].SetActive(true);
                        break;
                    case 4:
                        SingletonComponent<Objects>.Instance.LeftStarFour.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[3].SetActive(true);
                        break;
                    case 5:
                        SingletonComponent<Objects>.Instance.LeftStarFive.SetActive(true);
                        SingletonComponent<Objects>.Instance.RedStarEffects[4].SetActive(true);
                        break;
                    default:
                        AllStarsOff();
                        break;
                }
            }
        }
        else
        {
            // In Endless mode the single black or red effect is shown instead of a numbered star.
            if (game == Game.OnePlayer)
            {
                SingletonComponent<Objects>.Instance.BlackStarEffect.SetActive(true);
            }
            else
            {
                SingletonComponent<Objects>.Instance.RedStarEffect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Replaces both characters for a new round and links their arms. The prefabs must contain
    /// objects named exactly "LeftArm" and "RightArm", and RightArm needs at least two HingeJoint2D
    /// components.
    /// </summary>
    public void SpawnChars(Game game)
    {
        if (!stopGame)
        {
            // DestroyImmediate matters here: with Destroy the old arms would remain until the end
            // of the frame, and the GameObject.Find calls below could return them instead of the
            // new ones.
            rightPlayer = null;
            leftPlayer = null;
            DestroyImmediate(tempPlayerObjectRight);
            DestroyImmediate(tempPlayerObjectLeft);

            if (game == Game.OnePlayer)
            {
                // Random.Range with ints excludes the upper bound, so it returns 0 to 9. Values 0
                // to 5 pick the boy prefab, which is a 6 in 10 chance, and 6 to 9 pick the girl.
                if (UnityEngine.Random.Range(0, 10) < 6)
                {
                    tempPlayerObjectRight = Instantiate(SingletonComponent<Objects>.Instance.RightBoyBlue);
                    rightWoman = false;
                }                    
                else
                {
                    tempPlayerObjectRight = Instantiate(SingletonComponent<Objects>.Instance.RightGirlBlue);
                    rightWoman = true;
                }                  
                
                if (UnityEngine.Random.Range(0, 10) < 6)
                {
                    tempPlayerObjectLeft = Instantiate(SingletonComponent<Objects>.Instance.LeftBoyBlack);
                    leftWoman = false;
                }
                    
                else
                {
                    tempPlayerObjectLeft = Instantiate(SingletonComponent<Objects>.Instance.LeftGirlBlack);
                    leftWoman = true;
                }
                
            }
            else
            {
                // Two-player uses the same odds but spawns the red left-side prefabs instead of
                // the black ones.
                if (UnityEngine.Random.Range(0, 10) < 6)
                {
                    tempPlayerObjectRight = Instantiate(SingletonComponent<Objects>.Instance.RightBoyBlue);
                    rightWoman = false;
                }                    
                else
                {
                    tempPlayerObjectRight = Instantiate(SingletonComponent<Objects>.Instance.RightGirlBlue);
                    rightWoman = true;
                }
                
                if (UnityEngine.Random.Range(0, 10) < 6)
                {
                    tempPlayerObjectLeft = Instantiate(SingletonComponent<Objects>.Instance.LeftBoyRed);
                    leftWoman = false;
                }                    
                else
                {
                    tempPlayerObjectLeft = Instantiate(SingletonComponent<Objects>.Instance.LeftGirlRed);
                    leftWoman = true;
                }                
            }

            rightPlayer = tempPlayerObjectRight.GetComponent<RightPlayer>();
            leftPlayer = tempPlayerObjectLeft.GetComponent<LeftPlayer>();

            // The arms stay kinematic, held in place by script rather than physics, until
            // ReleaseChars runs after the countdown.
            GameObject.Find("LeftArm").GetComponent<Rigidbody2D>().isKinematic = true;
            GameObject.Find("RightArm").GetComponent<Rigidbody2D>().isKinematic = true;

            // Repeats the camera-target assignment until it completes without throwing; findArm
            // records the result of each attempt.
            do
            {
                try
                {
                    SingletonComponent<CameraFollow>.Instance.target = GameObject.Find("LeftArm");
                    findArm = true;
                }
                catch (System.Exception)
                {
                    findArm = false;
                }
            } while (!findArm);

            // Joins the two sides by connecting RightArm's second hinge to LeftArm's rigidbody.
            GameObject.Find("RightArm").GetComponents<HingeJoint2D>()[1].connectedBody = GameObject.Find("LeftArm").GetComponent<Rigidbody2D>();
        }         
    }

    /// <summary>
    /// Returns the arms to physics at the end of the countdown. Nothing happens when no right
    /// character exists or a stop is in progress.
    /// </summary>
    public void ReleaseChars()
    {
        if (tempPlayerObjectRight != null)
        {
            if (!stopGame)
            {
                GameObject.Find("LeftArm").GetComponent<Rigidbody2D>().isKinematic = false;
                GameObject.Find("RightArm").GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }
    }

    /// <summary>
    /// Both map lists share one index range. For example, with 4 Maps and 3 IceMaps and IceLevel
    /// on, Range(0, 7) gives 0 to 6; a roll of 5 is above 3, so IceMaps[5 - 4], which is
    /// IceMaps[1], is used. With IceLevel off only 0 to 3 can come up.
    /// </summary>
    public void OpenMap()
    {
        if (tempMap != null)
        {
            Destroy(tempMap);
        }

        int mapNumber;

        if (Options.IceLevel)
        {
            mapNumber = Random.Range(0, SingletonComponent<Objects>.Instance.Maps.Length + SingletonComponent<Objects>.Instance.IceMaps.Length);
        }
        else
        {
            mapNumber = Random.Range(0, SingletonComponent<Objects>.Instance.Maps.Length);
        }

        if (mapNumber > SingletonComponent<Objects>.Instance.Maps.Length - 1)
        {
            iceMap = true;
            mapNumber -= SingletonComponent<Objects>.Instance.Maps.Length;
            tempMap = Instantiate(SingletonComponent<Objects>.Instance.IceMaps[mapNumber]);
            // The camera colour follows the map type: blue for ice maps, yellow otherwise.
            SingletonComponent<CameraFollow>.Instance.ChangeColor(CameraColor.blue);
        }
        else
        {
            iceMap = false;
            tempMap = Instantiate(SingletonComponent<Objects>.Instance.Maps[mapNumber]);
            SingletonComponent<CameraFollow>.Instance.ChangeColor(CameraColor.yellow);
        }
    }

    /// <summary>
    /// windLevel is 0 to 4 and windDir is 0 or 1. The label gets windLevel + 1 arrows, and
    /// direction 0 means left. For example, level 2 with direction 1 shows "&gt;&gt;&gt; WIND" and
    /// runs Level3 Right, which ticks every 0.3 s.
    /// </summary>
    public void OpenWind()
    {
        int windLevel = Random.Range(0, 5);
        int windDir = Random.Range(0, 2);

        // <
        if (windLevel == 0)
        {
            if (windDir == 0)
            {
                // Every branch stops the current wind coroutine before starting a new one, so at
                // most one WindOperation started here runs at a time.
                StopCoroutine(WindEnumerator);
                WindText.text = "< WIND";
                WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "> WIND";
                WindEnumerator = WindOperation(WindLevel.Level1, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        else if (windLevel == 1)
        {
            if (windDir == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level2, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">> WIND";
                WindEnumerator = WindOperation(WindLevel.Level2, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        else if (windLevel == 2)
        {
            if (windDir == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level3, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level3, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        else if (windLevel == 3)
        {
            if (windDir == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level4, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level4, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
        else if (windLevel == 4)
        {
            if (windDir == 0)
            {
                StopCoroutine(WindEnumerator);
                WindText.text = "<<<<< WIND";
                WindEnumerator = WindOperation(WindLevel.Level5, WindDirection.Left);
                StartCoroutine(WindEnumerator);
            }
            else
            {
                StopCoroutine(WindEnumerator);
                WindText.text = ">>>>> WIND";
                WindEnumerator = WindOperation(WindLevel.Level5, WindDirection.Right);
                StartCoroutine(WindEnumerator);
            }
        }
    }

    /// <summary>
    /// Stops only the coroutine held in WindEnumerator.
    /// </summary>
    public void StopWind()
    {
        StopCoroutine(WindEnumerator);
    }

    /// <summary>
    /// Does nothing when NoADS is set on the ad controller.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (!SingletonComponent<AdShowController>.Instance.NoADS)
            SingletonComponent<AdShowController>.Instance.ShowInterstitial();
    }

    /// <summary>
    /// Rewarded-ad payout: adds 5 to both the match score and the weekly score, refreshes the
    /// end-panel texts, and hides the button so the reward cannot be claimed again from the same
    /// panel.
    /// </summary>
    public void AfterRewarded()
    {
        score += 5;
        SingletonComponent<GameUserController>.Instance.WeeklyScore += 5;
        SingletonComponent<Objects>.Instance.GameEnd_Score.GetComponent<TextMeshProUGUI>().text = "Your Score: " + score.ToString();
        SingletonComponent<Objects>.Instance.GameEnd_BestScore.GetComponent<TextMeshProUGUI>().text = "Weekly Score: " + SingletonComponent<GameUserController>.Instance.WeeklyScore.ToString();
        SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(false);
        SingletonComponent<GameUserController>.Instance.UpdateWeeklyScore();
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so this setting stretches every coroutine delay. At 1.1
    /// a 2 s wait lasts about 1.8 s of real time; at 0.2 a 0.7 s wait lasts 3.5 s. Turning time off
    /// does not change the field of view.
    /// </summary>
    public void SetTime(bool on)
    {
        if (on)
        {
            Camera.main.fieldOfView = 95;
            Time.timeScale = 1.1f;
        }
        else
        {
            Time.timeScale = 0.2f;
        }
    }

    /// <summary>
    /// Counts one weekly match and pushes both the weekly score and the match count, so callers
    /// must change WeeklyScore first.
    /// </summary>
    private void updateScores()
    {
        SingletonComponent<GameUserController>.Instance.GameUser.WeeklyMatch++;
        SingletonComponent<GameUserController>.Instance.UpdateWeeklyScore();
        SingletonComponent<GameUserController>.Instance.UpdateWeeklyMatch();
    }

    /// <summary>
    /// The voice pool depends on rightWoman from SpawnChars. With SoundEffect off nothing plays.
    /// </summary>
    public void PlayJumpRight()
    {
        if (Options.SoundEffect)
        {
            if (rightWoman)
            {
                int r = Random.Range(6, 8); // Random between 6 and 7
                SingletonComponent<Objects>.Instance.Audios[r].Play();
            }
            else
            {
                int r = Random.Range(2, 4); // Random between 2 and 3
                SingletonComponent<Objects>.Instance.Audios[r].Play();
            }
        }
    }

    public void PlayJumpLeft()
    {
        if (Options.SoundEffect)
        {
            if (leftWoman)
            {
                int r = Random.Range(6, 8); // Random between 6 and 7
                SingletonComponent<Objects>.Instance.Audios[r].Play();
            }
            else
            {
                int r = Random.Range(2, 4); // Random between 2 and 3
                SingletonComponent<Objects>.Instance.Audios[r].Play();
            }
        }
    }

    /// <summary>
    /// Uses the same clip pair (2 and 3) as the boy jump sounds.
    /// </summary>
    public void PlayUI()
    {
        if (Options.SoundEffect)
        {
            int r = Random.Range(2, 4); // Random between 2 and 3
            SingletonComponent<Objects>.Instance.Audios[r].Play();
        }
    }

    public void PlayApplause()
    {
        if (Options.SoundEffect)
        {
            SingletonComponent<Objects>.Instance.Audios[1].Play(); // Applause
        }
    }

    /// <summary>
    /// Does not check SoundEffect, so applause started earlier is stopped even if the option was
    /// turned off in the meantime.
    /// </summary>
    public void StopApplause()
    {
        if (SingletonComponent<Objects>.Instance.Audios[1].isPlaying)
        {
            SingletonComponent<Objects>.Instance.Audios[1].Stop(); // Applause
        }
    }

    /// <summary>
    /// Index 9 is used for the girl and 5 for the boy, matching the PlayAyyLeft choice for the
    /// other side.
    /// </summary>
    public void PlayAyyRight()
    {
        if (Options.SoundEffect)
        {
            if (rightWoman)
            {
                SingletonComponent<Objects>.Instance.Audios[9].Play();
            }
            else
            {
                SingletonComponent<Objects>.Instance.Audios[5].Play();
            }
        }
    }

    public void PlayAyyLeft()
    {
        if (Options.SoundEffect)
        {
            if (leftWoman)
            {
                SingletonComponent<Objects>.Instance.Audios[9].Play();
            }
            else
            {
                SingletonComponent<Objects>.Instance.Audios[5].Play();
            }
        }
    }

    /// <summary>
    /// Sets up a fresh match. It destroys the old objects, resets scores, builds a map and score
    /// UI, spawns the characters after a second, waits for human confirmation, shows the tutorial
    /// once, then counts down and opens input.
    /// </summary>
    IEnumerator StartGame(Game game)
    {
        rightButtonReady = false;
        leftButtonReady = false;
        // Input and scoring stay closed until the countdown at the end finishes.
        ReadyButton = false;
        ReadyGame = false;
        SingletonComponent<UIController>.Instance.Game_HideAllStarsEffects();
        SetTime(true);
        SingletonComponent<Objects>.Instance.CameraFilter.SetActive(true);
        // The filter starts fully opaque white, and TurnOffCameraFilter fades it out later.
        SingletonComponent<Objects>.Instance.CameraFilter.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        if (tempPlayerObjectRight != null)
        {
            Destroy(tempPlayerObjectRight);
        }
        if (tempPlayerObjectLeft != null)
        {
            Destroy(tempPlayerObjectLeft);
        }
        if (tempMap != null)
        {
            Destroy(tempMap);
        }
        rightScore = 0;
        leftScore = 0;
        OpenMap();
        // Cleared here so that the SpawnChars and ReleaseChars calls later in this coroutine are
        // not skipped after an earlier StopTweens.
        stopGame = false;
        if (game == Game.OnePlayer)
        {
            SingletonComponent<Objects>.Instance.RightButton.SetActive(true);
            if (FirstPlay)
            {
                SingletonComponent<Objects>.Instance.BlueButtonArrow.SetActive(true);
            }

            // Endless outside ChallengeMode shows numeric scores starting at "0"; every other case
            // uses the passive stars and hides all numbers.
            if (Options.Endless && !ChallengeMode)
            {
                ClosePassiveStars();
                BlackScore.SetText("0");
                BlueScore.SetText("0");
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(true);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            }
            else
            {
                OpenPassiveStars();
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(false);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            }                
        }
        else if (game == Game.TwoPlayer)
        {
            SingletonComponent<Objects>.Instance.RightButton.SetActive(true);
            SingletonComponent<Objects>.Instance.LeftButton.SetActive(true);
            if (FirstPlay)
            {
                SingletonComponent<Objects>.Instance.BlueButtonArrow.SetActive(true);
                SingletonComponent<Objects>.Instance.RedButtonArrow.SetActive(true);
            }
            // In two-player with ChallengeMode set, neither branch runs and the score UI is left
            // as it was.
            if (Options.Endless && !ChallengeMode)
            {
                ClosePassiveStars();
                RedScore.SetText("0");
                BlueScore.SetText("0");
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(true);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(true);
            }
            else if (!Options.Endless && !ChallengeMode)
            {
                OpenPassiveStars();
                SingletonComponent<Objects>.Instance.BlackScore.SetActive(false);
                SingletonComponent<Objects>.Instance.BlueScore.SetActive(false);
                SingletonComponent<Objects>.Instance.RedScore.SetActive(false);
            }
        }

        // About 0.91 s of real time at time scale 1.1, before the characters appear.
        yield return new WaitForSeconds(1);

        SpawnChars(game);
        if (FirstPlay)
        {
            SingletonComponent<Objects>.Instance.GameTutorialText.SetActive(true);
        }
        // Only the start methods run this coroutine, and both set FirstPlay, so the human side or
        // sides must always press once before the match continues.
        if (game == Game.OnePlayer)
        {
            while (!rightButtonReady)
            {
                yield return null;
            }
            SingletonComponent<Objects>.Instance.BlueButtonArrow.SetActive(false);
            SingletonComponent<Objects>.Instance.BlueArrowOkey.SetActive(true);
            if (Options.SoundEffect)
            {
                SingletonComponent<Objects>.Instance.Audios[10].Play();
            }
        }
        else if (game == Game.TwoPlayer)
        {
            // check1 and check2 make each side's confirmation arrow and sound fire once, however
            // long the other side takes to press.
            bool check1 = false, check2 = false;

            while (!rightButtonReady || !leftButtonReady)
            {
                yield return null;
                if (rightButtonReady && !check1)
                {
                    SingletonComponent<Objects>.Instance.BlueButtonArrow.SetActive(false);
                    SingletonComponent<Objects>.Instance.BlueArrowOkey.SetActive(true);
                    if (Options.SoundEffect)
                    {
                        SingletonComponent<Objects>.Instance.Audios[10].Play();
                    }
                    check1 = true;
                }
                if (leftButtonReady && !check2)
                {
                    SingletonComponent<Objects>.Instance.RedButtonArrow.SetActive(false);
                    SingletonComponent<Objects>.Instance.RedArrowOkey.SetActive(true);
                    if (Options.SoundEffect)
                    {
                        SingletonComponent<Objects>.Instance.Audios[10].Play();
                    }
                    check2 = true;
                }
            }
        }

        yield return new WaitForSeconds(1.2f);

        SingletonComponent<Objects>.Instance.RedArrowOkey.SetActive(false);
        SingletonComponent<Objects>.Instance.BlueArrowOkey.SetActive(false);
        SingletonComponent<Objects>.Instance.GameTutorialText.SetActive(false);
        // The tutorial shows only in the first StartGame after a start method, because the flag is
        // then cleared.
        if (showTutorial)
        {
            SingletonComponent<Objects>.Instance.Tutorial.SetActive(true);
            yield return new WaitForSeconds(1.2f);
            SingletonComponent<Objects>.Instance.Tutorial.SetActive(false);
            showTutorial = false;
        }

        SingletonComponent<Objects>.Instance.Ready.SetActive(true);

        // The fade runs alongside the Ready and Wrestle prompts. Its own 2 s delay means it starts
        // fading about when Ready is hidden.
        CameraEffect = TurnOffCameraFilter();
        StartCoroutine(CameraEffect);

        yield return new WaitForSeconds(2);
        SingletonComponent<Objects>.Instance.Ready.SetActive(false);
        SingletonComponent<Objects>.Instance.Wrestle.SetActive(true);
        yield return new WaitForSeconds(1);
        SingletonComponent<Objects>.Instance.Wrestle.SetActive(false);
        // Release and input enabling happen together when Wrestle disappears. FirstPlay is cleared
        // so later presses no longer count as readiness.
        ReleaseChars();
        ReadyButton = true;
        ReadyGame = true;
        FirstPlay = false;

        // The wind label is shown for 1 s here and for 2 s in AfterScore.
        if (Options.Wind)
        {
            OpenWind();
            SingletonComponent<Objects>.Instance.Wind.SetActive(true);
            yield return new WaitForSeconds(1);
            SingletonComponent<Objects>.Instance.Wind.SetActive(false);
        }
    }

    /// <summary>
    /// Both players must still exist, because their Press fields are written before the first
    /// yield. Slow motion (time scale 0.2) makes the 0.7 s score banner last 3.5 s of real time.
    /// </summary>
    IEnumerator AfterScore(Player player, Game game)
    {
        gameRoundCount++;
        ReadyButton = false;
        ReadyGame = false;
        leftPlayer.Press = 3;
        rightPlayer.Press = 3;
        SingletonComponent<CameraFollow>.Instance.ZoomInOut();
        SetTime(false);

        float scoreShowDuration = 0.7f;

        if (game == Game.OnePlayer)
        {
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(true);
                yield return new WaitForSeconds(scoreShowDuration);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(false);
            }
            else if (player == Player.left)
            {
                SingletonComponent<Objects>.Instance.BlackScores.SetActive(true);
                yield return new WaitForSeconds(scoreShowDuration);
                SingletonComponent<Objects>.Instance.BlackScores.SetActive(false);
            }
        }
        else if (game == Game.TwoPlayer)
        {
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(true);
                yield return new WaitForSeconds(scoreShowDuration);
                SingletonComponent<Objects>.Instance.BlueScores.SetActive(false);
            }
            else if (player == Player.left)
            {
                SingletonComponent<Objects>.Instance.RedScores.SetActive(true);
                yield return new WaitForSeconds(scoreShowDuration);
                SingletonComponent<Objects>.Instance.RedScores.SetActive(false);
            }
        }

        // The right side is checked first. A win needs exactly 5 points, and in Endless mode no
        // side ever wins.
        if (rightScore == 5 && !Options.Endless)
        {
            StartCoroutine(AfterWins(Player.right, game));
        }
        else if (leftScore == 5 && !Options.Endless)
        {
            StartCoroutine(AfterWins(Player.left, game));
        }
        else
        {
            // A value of 0 or less disables in-round ads and avoids a modulo by zero. With 3, ads
            // follow the 3rd, 6th and 9th point since the last match win.
            if (SingletonComponent<ApiCall>.Instance.JData.AndroidAdInGameTime > 0)
            {
                if (gameRoundCount % SingletonComponent<ApiCall>.Instance.JData.AndroidAdInGameTime == 0)
                {
                    ShowInterstitialAd();
                }
            }
            
            // Respawns the way StartGame does, without the readiness wait or tutorial. It is
            // skipped once StopTweens has set stopGame.
            if (!stopGame)
            {
                SingletonComponent<UIController>.Instance.Game_HideAllStarsEffects();
                SetTime(true);
                SingletonComponent<Objects>.Instance.CameraFilter.SetActive(true);
                SingletonComponent<Objects>.Instance.CameraFilter.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                OpenMap();
                SpawnChars(game);

                SingletonComponent<Objects>.Instance.Ready.SetActive(true);

                CameraEffect = TurnOffCameraFilter();
                StartCoroutine(CameraEffect);

                yield return new WaitForSeconds(2);
                SingletonComponent<Objects>.Instance.Ready.SetActive(false);
                SingletonComponent<Objects>.Instance.Wrestle.SetActive(true);
                yield return new WaitForSeconds(1);
                SingletonComponent<Objects>.Instance.Wrestle.SetActive(false);
                ReleaseChars();
                ReadyButton = true;
                ReadyGame = true;
            }

            if (Options.Wind)
            {
                OpenWind();
                SingletonComponent<Objects>.Instance.Wind.SetActive(true);
                yield return new WaitForSeconds(2);
                SingletonComponent<Objects>.Instance.Wind.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Outside ChallengeMode the 0.2 slow motion from AfterScore carries on, so each 0.3 s wait
    /// lasts 1.5 s of real time. ChallengeMode raises the scale to 0.6, which makes it 0.5 s.
    /// </summary>
    IEnumerator AfterWins(Player player, Game game)
    {
        if (ChallengeMode)
        {
            Time.timeScale = 0.6f;
        }

        ReadyButton = false;
        ReadyGame = false;
        gameCount++;       
        gameRoundCount = 0;
        // The last argument is true when the right side won.
        SingletonComponent<AnalyticController>.Instance.GameEnd(game == Game.OnePlayer ? Status.Game.Singleplayer : Status.Game.Multiplayer, ChallengeMode, player == Player.right);
        PlayApplause();
        // Clearing the target stops the camera from following the arms during the win screen.
        SingletonComponent<CameraFollow>.Instance.target = null;
        SingletonComponent<Objects>.Instance.UpBack.SetActive(false);
        // Spaces ads by finished matches. With 2 they follow the 2nd, 4th and 6th match, and 0 or
        // less disables them.
        if (SingletonComponent<ApiCall>.Instance.JData.AndroidAdAfterGameTime > 0)
        {
            if (gameCount % SingletonComponent<ApiCall>.Instance.JData.AndroidAdAfterGameTime == 0)
            {
                ShowInterstitialAd();
            }
        }
        if (game == Game.OnePlayer)
        {
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.BlueWins.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                SingletonComponent<Objects>.Instance.BlueWinsText.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueConf.SetActive(true);
            }
            else
            {
                SingletonComponent<Objects>.Instance.BlackWins.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                SingletonComponent<Objects>.Instance.BlackWinsText.SetActive(true);
                SingletonComponent<Objects>.Instance.BlackConf.SetActive(true);
            }
        }
        else
        {
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.BlueWins.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                SingletonComponent<Objects>.Instance.BlueWinsText.SetActive(true);
                SingletonComponent<Objects>.Instance.BlueConf.SetActive(true);
            }
            else
            {
                SingletonComponent<Objects>.Instance.RedWins.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                SingletonComponent<Objects>.Instance.RedWinsText.SetActive(true);
                SingletonComponent<Objects>.Instance.RedConf.SetActive(true);
            }
        }

        SingletonComponent<UIController>.Instance.Game_HideAllStarsEffects();
        SingletonComponent<Objects>.Instance.Wind.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        // Outside ChallengeMode the rematch controls appear, and ReMatch restarts the same mode.
        if (!ChallengeMode)
        {
            SingletonComponent<Objects>.Instance.Rematch.SetActive(true);
            SingletonComponent<Objects>.Instance.RematchText.SetActive(true);
            SingletonComponent<Objects>.Instance.DownBack.SetActive(true);
        }
        if (ChallengeMode)
        {            
            // The score is the point difference and can be negative. A 5-2 win adds 3 to the
            // weekly score and a 1-5 loss subtracts 4. WeeklyScore is changed before updateScores
            // pushes it.
            yield return new WaitForSeconds(2);
            if (player == Player.right)
            {
                SingletonComponent<Objects>.Instance.GameEnd_Status.GetComponentInChildren<TextMeshProUGUI>().text = "You WON!";
                score = rightScore - leftScore;
                SingletonComponent<GameUserController>.Instance.WeeklyScore += score;
                updateScores();
            }
            else
            {
                SingletonComponent<Objects>.Instance.GameEnd_Status.GetComponentInChildren<TextMeshProUGUI>().text = "You LOST!";
                score = rightScore - leftScore;
                SingletonComponent<GameUserController>.Instance.WeeklyScore += score;
                updateScores();
            }
            SingletonComponent<Objects>.Instance.GameEnd_Score.GetComponentInChildren<TextMeshProUGUI>().text = "Your Score: " + score.ToString();
            // Shows the left score first; for example, a 5-2 right-side win reads "Match Score:
            // 2-5".
            SingletonComponent<Objects>.Instance.GameEnd_MatchScore.GetComponentInChildren<TextMeshProUGUI>().text = "Match Score: " + leftScore.ToString() + "-" + rightScore.ToString();
            SingletonComponent<Objects>.Instance.GameEnd_BestScore.GetComponentInChildren<TextMeshProUGUI>().text = "Weekly Score: " + SingletonComponent<GameUserController>.Instance.WeeklyScore.ToString();
            // The rewarded button appears only when an ad is ready; AfterRewarded handles the
            // payout.
            if (SingletonComponent<AdShowController>.Instance.RewardedAdReady())
                SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(true);
            else
                SingletonComponent<Objects>.Instance.GameEnd_RewardedAdButton.SetActive(false);
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.GameEndPanel);
            SingletonComponent<UIController>.Instance.Game_HideAllStarsEffects();
            SingletonComponent<GameEndTweenController>.Instance.Play();
        }
    }

    /// <summary>
    /// Each tick adds 8 units of sideways velocity to the chosen side's body. Left wind pushes only
    /// the left character and right wind only the right one. The level changes only the tick
    /// interval, from 0.5 s at Level1 to 0.1 s at Level5. The null checks turn ticks between spawns
    /// into no-ops, and the loop ends once stopGame is set.
    /// </summary>
    IEnumerator WindOperation(WindLevel level, WindDirection direction)
    {
        while (!stopGame)
        {
            if (level == WindLevel.Level1)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer != null)
                    {
                        if (leftPlayer.BodyRb != null)
                        {
                            leftPlayer.BodyRb.velocity += windLeft;
                        }
                    }
                }
                else
                {
                    if (rightPlayer != null)
                    {
                        if (rightPlayer.BodyRb != null)
                        {
                            rightPlayer.BodyRb.velocity += windRight;
                        }
                    }
                }
                windSec = .5f;
            }
            else if (level == WindLevel.Level2)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer != null)
                    {
                        if (leftPlayer.BodyRb != null)
                        {
                            leftPlayer.BodyRb.velocity += windLeft;
                        }
                    }
                }
                else
                {
                    if (rightPlayer != null)
                    {
                        if (rightPlayer.BodyRb != null)
                        {
                            rightPlayer.BodyRb.velocity += windRight;
                        }
                    }
                }
                windSec = .4f;
            }
            else if (level == WindLevel.Level3)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer != null)
                    {
                        if (leftPlayer.BodyRb != null)
                        {
                            leftPlayer.BodyRb.velocity += windLeft;
                        }
                    }
                }
                else
                {
                    if (rightPlayer != null)
                    {
                        if (rightPlayer.BodyRb != null)
                        {
                            rightPlayer.BodyRb.velocity += windRight;
                        }
                    }
                }
                windSec = .3f;
            }
            else if (level == WindLevel.Level4)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer != null)
                    {
                        if (leftPlayer.BodyRb != null)
                        {
                            leftPlayer.BodyRb.velocity += windLeft;
                        }
                    }
                }
                else
                {
                    if (rightPlayer != null)
                    {
                        if (rightPlayer.BodyRb != null)
                        {
                            rightPlayer.BodyRb.velocity += windRight;
                        }
                    }
                }
                windSec = .2f;
            }
            else if (level == WindLevel.Level5)
            {
                if (direction == WindDirection.Left)
                {
                    if (leftPlayer != null)
                    {
                        if (leftPlayer.BodyRb != null)
                        {
                            leftPlayer.BodyRb.velocity += windLeft;
                        }
                    }
                }
                else
                {
                    if (rightPlayer != null)
                    {
                        if (rightPlayer.BodyRb != null)
                        {
                            rightPlayer.BodyRb.velocity += windRight;
                        }
                    }
                }
                windSec = .1f;
            }
            yield return new WaitForSeconds(windSec);
        }
    }

    /// <summary>
    /// Waits 2 s, then fades the filter in 99 steps of 0.01 alpha. A wait of 0.003 s still resumes
    /// no earlier than the next frame, so the fade takes about 99 frames.
    /// </summary>
    IEnumerator TurnOffCameraFilter()
    {        
        SingletonComponent<Objects>.Instance.CameraFilter.SetActive(true);

        yield return new WaitForSeconds(2);

        // Restarts from opaque white whatever colour the filter had.
        Color clr = new Color(1f, 1f, 1f, 1f);
        
        for (int i = 99; i > 0; i--)
        {
            clr.a -= 0.01f;
            SingletonComponent<Objects>.Instance.CameraFilter.GetComponent<SpriteRenderer>().color = clr;
            yield return new WaitForSeconds(0.003f);
        }
        // Forces alpha to exactly 0 after the loop, because 99 steps of 0.01 leave about 0.01 plus
        // float rounding.
        clr.a = 0f;
        SingletonComponent<Objects>.Instance.CameraFilter.GetComponent<SpriteRenderer>().color = clr;
    }

}
