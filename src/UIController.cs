/*
 * Drives the game's menu screens: every screen is a GameObject held by the Objects singleton, and
 * Panel is the one switch that hides them all, shows the requested one, and sets the background,
 * the logo walls and the backGameEnd flag to match. Button handlers play a click through
 * PlayTouch, then either switch screens, flip a flag in Options and redraw the markers with
 * SetOptionsUI, or hand the work to Controller, GameUserController, ApiCall and the ad
 * controllers. Results of login, registration, profile updates and leaderboard requests come back
 * through the public status methods and FillTheLeaderboard, which rebuild their screens. Update
 * polls Escape each frame and routes it through Panel(NewGame), which toggles an exit prompt and
 * quits the app when NewGameApiReady is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
/// <summary>
/// Reaches every screen and widget through the Objects and NewApiObjects singletons rather than its
/// own serialized fields, so each handler depends on those singletons being present in the scene.
/// </summary>
public class UIController : SingletonComponent<UIController>
{
    /// <summary>
    /// Store package id used to build the market links in Main_RateUs, RateUS_Yes and
    /// Social_RateUs.
    /// </summary>
    const string AndroidBundle = "com.torritec.wrestleamazing2";
    /// <summary>
    /// Opened by Main_FacebookShare and Social_Facebook; the store page link is passed as the u
    /// parameter of the sharer.
    /// </summary>
    const string ShareFacebookPlayStore = "https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.torritec.wrestleamazing2";
    /// <summary>
    /// Opened by Main_TwitterShare and Social_Twitter; the query string carries the store link, a
    /// prefilled tweet text, the referer and a hashtag.
    /// </summary>
    const string ShareTwitterPlayStore = "https://twitter.com/intent/tweet?url=https://play.google.com/store/apps/details?id=com.torritec.wrestleamazing2&text=Let's Play Wrestle AMAZING2 &original_referer=https://play.google.com/store/apps/details?id=com.torritec.wrestleamazing2&hashtags=GooglePlay";
    const string ShareFacebookAppStore = "https://www.facebook.com/sharer/sharer.php?u=https://itunes.apple.com/us/app/wrestle-amazing-2/id1320334946";
    const string ShareTwitterAppStore = "https://twitter.com/intent/tweet?url=https://itunes.apple.com/us/app/wrestle-amazing-2/id1320334946&text=Let's Play Wrestle AMAZING2&original_referer=https://itunes.apple.com/us/app/wrestle-amazing-2/id1320334946&hashtags=Appstore";
    const string ShareFacebookOther = "";
    const string ShareTwitterOther = "";
    /// <summary>
    /// Panel sets this to true when it shows GameEndPanel and to false after showing any other
    /// screen. Update also sets it just before calling Panel(NewGame). When Panel closes NewGame,
    /// this value picks the screen it returns to.
    /// </summary>
    bool backGameEnd;
    RectTransform rematchRectTransform;

    [HideInInspector]
    public bool NewGameApiReady;
    [HideInInspector]
    public TutorialStatus TutoStatus;
    [HideInInspector]
    public string NewGameLink = "";
    /// <summary>
    /// Rows cloned by FillTheLeaderboard for entries 1 and up. The template row that holds entry 0
    /// is never added here, so it is never destroyed.
    /// </summary>
    List<GameObject> liderBoardItems = new List<GameObject>();
    void Start()
    {
        // Unity runs Start once before the first Update, so the wait screen and the cleared option
        // markers are in place before any input is polled.
        SetUpUI();
    }
    void Update()
    {
        // Escape on Main or on the NewGame prompt goes to Panel(NewGame), which opens the prompt
        // if it is closed and closes it if it is open.
        if (SingletonComponent<Objects>.Instance.Main.activeInHierarchy || SingletonComponent<Objects>.Instance.NewGame.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backGameEnd = false;
                Panel(SingletonComponent<Objects>.Instance.NewGame);
            }

        }


        // This check runs after the one above in the same frame. If the first block already called
        // Panel, GameEndPanel is hidden by then, so a single Escape press never triggers both
        // blocks.
        if (SingletonComponent<Objects>.Instance.GameEndPanel.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backGameEnd = true;
                Panel(SingletonComponent<Objects>.Instance.NewGame);
            }


        }


    }
    void SetUpUI()
    {
        // Panel hides every screen before showing WaitPanel. The option markers below are then all
        // hidden until SetOptionsUI shows one of each pair.
        Panel(SingletonComponent<Objects>.Instance.WaitPanel);


        SingletonComponent<Objects>.Instance.MusicOK.SetActive(false);
        SingletonComponent<Objects>.Instance.MusicCancel.SetActive(false);
        SingletonComponent<Objects>.Instance.SoundEffectOK.SetActive(false);
        SingletonComponent<Objects>.Instance.SoundEffectCancel.SetActive(false);
        SingletonComponent<Objects>.Instance.IcelevelOK.SetActive(false);
        SingletonComponent<Objects>.Instance.IcelevelCancel.SetActive(false);
        SingletonComponent<Objects>.Instance.EndlessOK.SetActive(false);
        SingletonComponent<Objects>.Instance.EndlessCancel.SetActive(false);
        SingletonComponent<Objects>.Instance.WindOK.SetActive(false);
        SingletonComponent<Objects>.Instance.WindCancel.SetActive(false);
        // Clears the screen on the game controller after the UI has been reset.
        SingletonComponent<Controller>.Instance.ClearScreen();

    }
    /// <summary>
    /// Redraws the check/cross pair for each of the five flags in Options, so exactly one marker of
    /// each pair is visible. For example, Options.Wind false shows WindCancel and hides WindOK.
    /// Every toggle handler and every screen that shows options calls this, so the markers always
    /// match the flags when shown.
    /// </summary>
    public void SetOptionsUI()
    {




        if (Options.Music)
        {
            SingletonComponent<Objects>.Instance.MusicCancel.SetActive(false);
            SingletonComponent<Objects>.Instance.MusicOK.SetActive(true);
        }
        else
        {
            SingletonComponent<Objects>.Instance.MusicCancel.SetActive(true);
            SingletonComponent<Objects>.Instance.MusicOK.SetActive(false);
        }


        if (Options.SoundEffect)
        {
            SingletonComponent<Objects>.Instance.SoundEffectCancel.SetActive(false);
            SingletonComponent<Objects>.Instance.SoundEffectOK.SetActive(true);
        }
        else
        {
            SingletonComponent<Objects>.Instance.SoundEffectCancel.SetActive(true);
            SingletonComponent<Objects>.Instance.SoundEffectOK.SetActive(false);
        }

        if (Options.IceLevel)
        {
            SingletonComponent<Objects>.Instance.IcelevelCancel.SetActive(false);
            SingletonComponent<Objects>.Instance.IcelevelOK.SetActive(true);
        }
        else
        {
            SingletonComponent<Objects>.Instance.IcelevelCancel.SetActive(true);
            SingletonComponent<Objects>.Instance.IcelevelOK.SetActive(false);
        }

        if (Options.Endless)
        {
            SingletonComponent<Objects>.Instance.EndlessCancel.SetActive(false);
            SingletonComponent<Objects>.Instance.EndlessOK.SetActive(true);
        }
        else
        {
            SingletonComponent<Objects>.Instance.EndlessCancel.SetActive(true);
            SingletonComponent<Objects>.Instance.EndlessOK.SetActive(false);
        }

        if (Options.Wind)
        {
            SingletonComponent<Objects>.Instance.WindCancel.SetActive(false);
            SingletonComponent<Objects>.Instance.WindOK.SetActive(true);
        }
        else
        {
            SingletonComponent<Objects>.Instance.WindCancel.SetActive(true);
            SingletonComponent<Objects>.Instance.WindOK.SetActive(false);
        }

        // Runs after the markers are updated, so each toggle handler that ends in SetOptionsUI
        // also reaches Controller.WriteOptions with the new flag values.
        SingletonComponent<Controller>.Instance.WriteOptions();
    }

    /// <summary>
    /// Central screen switch. It hides all screens, shows the requested one, or toggles NewGame,
    /// and then sets backgrounds, backGameEnd and the logo walls. Passing the NewGame object
    /// toggles the exit prompt instead of simply showing it. Passing GameEndPanel while Game is
    /// visible leaves Game showing underneath.
    /// </summary>
    public void Panel(GameObject panel)
    {
        // When the game is running and the end panel is requested, Game is left out of the hide
        // list so the finished match stays behind the overlay. In every other case Game is hidden
        // with the rest.
        if (SingletonComponent<Objects>.Instance.Game.activeInHierarchy && panel == SingletonComponent<Objects>.Instance.GameEndPanel)
        {
            SingletonComponent<Objects>.Instance.Main.SetActive(false);
            SingletonComponent<Objects>.Instance.Options.SetActive(false);
            SingletonComponent<Objects>.Instance.GameEndPanel.SetActive(false);
            SingletonComponent<Objects>.Instance.WaitPanel.SetActive(false);
            SingletonComponent<Objects>.Instance.Settings.SetActive(false);
            SingletonComponent<Objects>.Instance.Profile.SetActive(false);
            SingletonComponent<Objects>.Instance.Login.SetActive(false);
            SingletonComponent<Objects>.Instance.Register.SetActive(false);
            SingletonComponent<Objects>.Instance.WeeklyLeaderboard.SetActive(false);
            SingletonComponent<Objects>.Instance.ConnectionError.SetActive(false);
            SingletonComponent<Objects>.Instance.ChallengeTutorialPage.SetActive(false);
            SingletonComponent<Objects>.Instance.PrivacyTutorial.SetActive(false);
            SingletonComponent<Objects>.Instance.FirstRegOrLoginPage.SetActive(false);
            // Neither hide list touches NewGame, so its current visibility is still known when the
            // NewGame branch below tests whether to open or close it.
            SingletonComponent<Objects>.Instance.SocialPage.SetActive(false);
        }
        else
        {
            SingletonComponent<Objects>.Instance.Main.SetActive(false);
            SingletonComponent<Objects>.Instance.Options.SetActive(false);
            SingletonComponent<Objects>.Instance.Game.SetActive(false);
            SingletonComponent<Objects>.Instance.GameEndPanel.SetActive(false);
            SingletonComponent<Objects>.Instance.WaitPanel.SetActive(false);
            SingletonComponent<Objects>.Instance.Settings.SetActive(false);
            SingletonComponent<Objects>.Instance.Profile.SetActive(false);
            SingletonComponent<Objects>.Instance.Login.SetActive(false);
            SingletonComponent<Objects>.Instance.Register.SetActive(false);
            SingletonComponent<Objects>.Instance.WeeklyLeaderboard.SetActive(false);
            SingletonComponent<Objects>.Instance.ConnectionError.SetActive(false);
            SingletonComponent<Objects>.Instance.ChallengeTutorialPage.SetActive(false);
            SingletonComponent<Objects>.Instance.PrivacyTutorial.SetActive(false);
            SingletonComponent<Objects>.Instance.FirstRegOrLoginPage.SetActive(false);
            SingletonComponent<Objects>.Instance.SocialPage.SetActive(false);
        }



        if (panel == SingletonComponent<Objects>.Instance.NewGame)
        {


            // NewGame closed: show it only when NewGameApiReady is set, otherwise quit the
            // application straight away.
            if (!SingletonComponent<Objects>.Instance.NewGame.activeInHierarchy)
            {
                if (NewGameApiReady)
                {
                    panel.SetActive(true);
                }

                else
                {
                    Application.Quit();
                }


            }
            else
            {
                // NewGame already open: close it and return to the end panel or to Main, depending
                // on backGameEnd. The nested Panel call does the background, flag and logo work
                // itself.
                SingletonComponent<Objects>.Instance.NewGame.SetActive(false);

                if (backGameEnd)
                {
                    Panel(SingletonComponent<Objects>.Instance.GameEndPanel);

                }
                else
                {
                    Panel(SingletonComponent<Objects>.Instance.Main);
                }
                // Returning here stops this outer call from redoing the background, backGameEnd
                // and logo steps after the nested Panel call has already set them for the screen
                // it showed.
                return;

            }

        }
        else
        {
            // Any screen other than NewGame also dismisses the exit prompt before the target is
            // shown.
            SingletonComponent<Objects>.Instance.NewGame.SetActive(false);
            panel.SetActive(true);
        }




        // Game is still visible only when the end panel was opened over it, or when Game itself
        // was requested. In those cases the menu background and sun/star art are hidden so they do
        // not cover the match.
        if (SingletonComponent<Objects>.Instance.Game.activeInHierarchy)
        {
            SingletonComponent<Objects>.Instance.MainBG.SetActive(false);
            SingletonComponent<Objects>.Instance.MainSunStar.SetActive(false);
        }
        else
        {
            SingletonComponent<Objects>.Instance.MainBG.SetActive(true);
            SingletonComponent<Objects>.Instance.MainSunStar.SetActive(true);
        }



        if (panel == SingletonComponent<Objects>.Instance.GameEndPanel)
        {
            backGameEnd = true;
        }
        else
        {
            backGameEnd = false;
        }


        // The logo walls and spawned logos exist only on Main. MainOn is set before SpawnLogo or
        // DeSpawnLogo is called. Walls are turned on before spawning and turned off only after
        // despawning.
        if (panel == SingletonComponent<Objects>.Instance.Main)
        {
            for (int i = 0; i < SingletonComponent<Objects>.Instance.PLayingLogowalls.Length; i++)
            {
                SingletonComponent<Objects>.Instance.PLayingLogowalls[i].SetActive(true);
            }
            SingletonComponent<PlayingLogoController>.Instance.MainOn = true;
            SingletonComponent<PlayingLogoController>.Instance.SpawnLogo();
        }
        else
        {

            SingletonComponent<PlayingLogoController>.Instance.MainOn = false;
            SingletonComponent<PlayingLogoController>.Instance.DeSpawnLogo();
            for (int i = 0; i < SingletonComponent<Objects>.Instance.PLayingLogowalls.Length; i++)
            {
                SingletonComponent<Objects>.Instance.PLayingLogowalls[i].SetActive(false);
            }
        }

    }


    /// <summary>
    /// Plays nothing when sound effects are off. Player.left and Player.right play their jump
    /// sounds, and any other value, such as Player.Null from menu buttons, plays the UI click.
    /// </summary>
    public void PlayTouch(Player player)
    {
        if (Options.SoundEffect)
        {
            if (player == Player.left)
                SingletonComponent<Controller>.Instance.PlayJumpLeft();
            else if (player == Player.right)
            {
                SingletonComponent<Controller>.Instance.PlayJumpRight();
            }
            else
            {
                SingletonComponent<Controller>.Instance.PlayUI();
            }
        }
    }

    /// <summary>
    /// Reflects the sign-in state on the main menu and then always shows Main.
    /// </summary>
    public void Login_Status(bool status)
    {
        if (status)
        {

            // Signed in: the score, challenge and leaderboard widgets are restored to full opacity
            // (alpha 255), and the five buttons below are re-enabled.
            SingletonComponent<Objects>.Instance.Main_ScoreBG.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.Main_Score.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.NoAds.GetComponent<TextMeshProUGUI>().color = new Color32(255, 174, 0, 255);
            SingletonComponent<Objects>.Instance.Main_ChallengeButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.Main_ChallengeButtonText.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.Main_Leaderboard.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.Main_LeaderboardText.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            SingletonComponent<Objects>.Instance.F.GetComponent<TextMeshProUGUI>().color = new Color32(0, 23, 255, 255);
            SingletonComponent<Objects>.Instance.T.GetComponent<TextMeshProUGUI>().color = new Color32(0, 213, 255, 255);


            SingletonComponent<Objects>.Instance.Main_ChallengeButton.GetComponent<Button>().enabled = true;
            SingletonComponent<Objects>.Instance.Main_Leaderboard.GetComponent<Button>().enabled = true;
            SingletonComponent<Objects>.Instance.NoAds.GetComponent<Button>().enabled = true;
            SingletonComponent<Objects>.Instance.F.GetComponent<Button>().enabled = true;
            SingletonComponent<Objects>.Instance.T.GetComponent<Button>().enabled = true;

            Panel(SingletonComponent<Objects>.Instance.Main);
        }

        else
        {

            // Not signed in: only the F and T texts are dimmed, to alpha 55 of 255, about 22%
            // opacity. NoAds, F and T buttons are disabled. The challenge and leaderboard widgets
            // keep whatever colours and enabled state they already had.
            SingletonComponent<Objects>.Instance.F.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 55);
            SingletonComponent<Objects>.Instance.T.GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 55);

            SingletonComponent<Objects>.Instance.NoAds.GetComponent<Button>().enabled = false;
            SingletonComponent<Objects>.Instance.F.GetComponent<Button>().enabled = false;
            SingletonComponent<Objects>.Instance.T.GetComponent<Button>().enabled = false;


            Panel(SingletonComponent<Objects>.Instance.Main);
        }
    }

    // Main Menu ----------------------------------------------------------

    #region MENU UI Functions
    public void Main_OnePlayer()
    {
        // ChallengeMode is cleared before starting, so a flag left true by an earlier challenge
        // run does not carry into this game.
        PlayTouch(Player.Null);
        SingletonComponent<Controller>.Instance.ChallengeMode = false;
        SingletonComponent<Controller>.Instance.StartOnePlayer();
    }
    public void Main_TwoPlayer()
    {
        PlayTouch(Player.Null);
        SingletonComponent<Controller>.Instance.ChallengeMode = false;
        SingletonComponent<Controller>.Instance.StartTwoPlayer();
    }
    public void Main_Challenge()
    {
        // Debug print of the four gate values joined by "-", in the same order as the checks
        // below.
        print(SingletonComponent<ApiCall>.Instance.JData.Ok.ToString() + "-" + SingletonComponent<ApiCall>.Instance.isApiReady.ToString() + "-" + SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay.ToString() + "-" + SingletonComponent<GameUserController>.Instance.Signed.ToString());

        // The first gate needs both the last API response to be ok and the API to be ready. If
        // either fails, the connection error screen is shown, whatever the sign-in state.
        if (SingletonComponent<ApiCall>.Instance.JData.Ok && SingletonComponent<ApiCall>.Instance.isApiReady)//connection ,api
        {
            // The second gate needs ChallengeModeIsReadyToPlay and Signed, which LoggedIn sets
            // together. Otherwise the tutorial page is shown, and its Ok button leads on to the
            // register/login choice.
            if (SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay == true && SingletonComponent<GameUserController>.Instance.Signed == true)  //Tutorial and Privacy control
            {
                PlayTouch(Player.Null);
                SingletonComponent<Controller>.Instance.ChallengeMode = true;

                SingletonComponent<Controller>.Instance.StartOnePlayer();
            }
            else
            {
                Panel(SingletonComponent<Objects>.Instance.ChallengeTutorialPage);
            }

        }

        else
        {
            Panel(SingletonComponent<Objects>.Instance.ConnectionError);
        }
    }
    public void Main_Settings()
    {
        PlayTouch(Player.Null);


        // Option markers are redrawn before the settings screen appears, so they match the current
        // Options flags.
        SetOptionsUI();

        //Control Log In Or Out
        if (SingletonComponent<GameUserController>.Instance.Signed)
        {
            SingletonComponent<Objects>.Instance.Settings_LogInLogout.GetComponent<TextMeshProUGUI>().text = "Logout";
        }
        else
        {
            SingletonComponent<Objects>.Instance.Settings_LogInLogout.GetComponent<TextMeshProUGUI>().text = "Login";
        }




        Panel(SingletonComponent<Objects>.Instance.Settings);
    }
    public void Main_MoreGames()
    {
        // Uses the Android market URL scheme, so the store app handles the link.
        Application.OpenURL("market://search?q=pname:com.renralor.jumpahead");
    }
    public void Main_RateUs()
    {
        Application.OpenURL("market://details?id=" + AndroidBundle);
    }
    public void Main_BuyNoAds()
    {
        // Only plays the click sound.
        PlayTouch(Player.Null);
    }
    public void Main_Exit()
    {
        PlayTouch(Player.Null);
        // Goes through the NewGame toggle: it opens the exit prompt when NewGameApiReady is set,
        // quits the app when it is not, and closes the prompt if it is already open.
        Panel(SingletonComponent<Objects>.Instance.NewGame);
    }
    // Options
    public void Options_Music()
    {
        // Each Options_ toggle follows the same steps: play the click, invert its flag, then call
        // SetOptionsUI to redraw the markers and hand the new values to Controller.WriteOptions.
        PlayTouch(Player.Null);
        if (Options.Music)
        {
            Options.Music = false;
        }
        else
        {
            Options.Music = true;
        }




        SetOptionsUI();
    }
    public void Options_SoundEffect()
    {
        PlayTouch(Player.Null);
        if (Options.SoundEffect)
        {
            Options.SoundEffect = false;
        }
        else
        {
            Options.SoundEffect = true;
        }


        SetOptionsUI();
    }
    public void Options_Icelevels()
    {
        PlayTouch(Player.Null);

        if (Options.IceLevel)
        {
            Options.IceLevel = false;
        }
        else
        {
            Options.IceLevel = true;
        }



        SetOptionsUI();
    }
    public void Options_Endless()
    {
        PlayTouch(Player.Null);
        if (Options.Endless)
        {
            Options.Endless = false;
        }
        else
        {
            Options.Endless = true;
        }


        SetOptionsUI();
    }
    public void Options_Wind()
    {
        PlayTouch(Player.Null);
        if (Options.Wind)
        {
            Options.Wind = false;
        }
        else
        {
            Options.Wind = true;
        }




        SetOptionsUI();
    }
    public void Options_Back()
    {
        // Goes back to the settings screen, where the Options page is opened from.
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Settings);
    }
    //Settings UI FUnctions
    public void Settings_Options()
    {
        // Markers are refreshed before the Options screen is shown, so a flag changed elsewhere is
        // drawn correctly.
        SetOptionsUI();
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Options);
    }
    public void Settings_Profile()
    {
        PlayTouch(Player.Null);
        // All six status markers are cleared first, so results from an earlier profile update are
        // not shown again.
        SingletonComponent<NewApiObjects>.Instance.Profile_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_EMailError.SetActive(false);
        if (SingletonComponent<GameUserController>.Instance.Signed)
        {
            // The signed-in user's name, password and mail are copied into the editable fields,
            // and the weekly score and match count become label text.
            SingletonComponent<NewApiObjects>.Instance.Profile_UsernameInputField.text = SingletonComponent<GameUserController>.Instance.UserName;
            SingletonComponent<NewApiObjects>.Instance.Profile_PasswordInputField.text = SingletonComponent<GameUserController>.Instance.Password;
            SingletonComponent<NewApiObjects>.Instance.Profile_EMailInputField.text = SingletonComponent<GameUserController>.Instance.Mail;
            SingletonComponent<NewApiObjects>.Instance.Profile_WeeklyScoreText.text="Weekly Score: "+SingletonComponent<GameUserController>.Instance.WeeklyScore.ToString();
            SingletonComponent<NewApiObjects>.Instance.Profile_WeeklyMatchText.text = "Weekly Match: " + SingletonComponent<GameUserController>.Instance.WeeklyMatch.ToString();
            Panel(SingletonComponent<Objects>.Instance.Profile);
        }
        else
        {
            // Without a signed-in user there is no profile to show, so the register/login choice
            // page is shown instead.
            Panel(SingletonComponent<Objects>.Instance.FirstRegOrLoginPage);

        }

    }
    public void Settings_LogInOut()
    {
        // Login markers are cleared whichever branch runs, so the Login screen opens without stale
        // results.
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordError.SetActive(false);
        PlayTouch(Player.Null);

        if (SingletonComponent<GameUserController>.Instance.Signed)
        {
            SingletonComponent<Objects>.Instance.Settings_LogInLogout.GetComponent<TextMeshProUGUI>().text = "Logout";


            // Signed in: the label is set and GameUserController.LogOut is called. This method
            // makes no Panel call in this branch.
            SingletonComponent<GameUserController>.Instance.LogOut();

        }
        else
        {
            SingletonComponent<Objects>.Instance.Settings_LogInLogout.GetComponent<TextMeshProUGUI>().text = "Login";

            // Not signed in: goes to the register/login choice page rather than straight to Login.
            Panel(SingletonComponent<Objects>.Instance.FirstRegOrLoginPage);
        }
    }
    public void Settings_Privacy()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.PrivacyTutorial);
    }
    public void Settings_Leaderboard()
    {
        PlayTouch(Player.Null);
        //Control Sign
        if (SingletonComponent<GameUserController>.Instance.Signed)
        {
            // The leaderboard is reached only by a signed-in user. Others are sent to the
            // register/login choice page.
            OpenLeaderboard();
        }
        else
        {

            Panel(SingletonComponent<Objects>.Instance.FirstRegOrLoginPage);
        }

    }
    public void Settings_Social()
    {


        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.SocialPage);
    }
    public void Settings_Back()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    // GAME UI
    public void Game_RightButtonPress()
    {
        // The touch sound plays only while Controller.ReadyButton is set, but the press is
        // forwarded to Controller in every case. The left button works the same way.
        if (SingletonComponent<Controller>.Instance.ReadyButton)
        {
            PlayTouch(Player.right);
        }

        SingletonComponent<Controller>.Instance.RightPress();
    }

    public void Game_RightButtonRelease()
    {
        SingletonComponent<Controller>.Instance.RightRelease();
    }

    public void Game_LeftButtonPress()
    {
        if (SingletonComponent<Controller>.Instance.ReadyButton)
        {
            PlayTouch(Player.left);
        }
        SingletonComponent<Controller>.Instance.LeftPress();
    }

    public void Game_LeftButtonRelease()
    {
        SingletonComponent<Controller>.Instance.LeftRelease();
    }

    public void Game_BackButton()
    {
        // Plays the click, shows an interstitial through Controller, stops the game, and returns
        // to Main. GameEnd_Main reuses this sequence.
        PlayTouch(Player.Null);

        SingletonComponent<Controller>.Instance.ShowInterstitialAd();
        SingletonComponent<Controller>.Instance.StopGame();
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    public void Game_Rematch()
    {
        // Closes the end-of-game UI and stops the current game before Controller.ReMatch starts a
        // new one.
        SingletonComponent<GameEndTweenController>.Instance.CloseUI();
        SingletonComponent<Controller>.Instance.StopGame();

        PlayTouch(Player.Null);

        SingletonComponent<Controller>.Instance.ReMatch();
    }

    public void Game_HideAllStarsEffects()
    {
        // The loop bound comes from BlackStarEffects only. BlueStarEffects and RedStarEffects are
        // indexed with the same i, so each needs at least as many entries.
        for (int i = 0; i < SingletonComponent<Objects>.Instance.BlackStarEffects.Length; i++)
        {
            SingletonComponent<Objects>.Instance.BlackStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.BlueStarEffects[i].SetActive(false);
            SingletonComponent<Objects>.Instance.RedStarEffects[i].SetActive(false);
        }
    }

    public void Main_FacebookShare()
    {
        Application.OpenURL(ShareFacebookPlayStore);
    }
    public void Main_TwitterShare()
    {
        Application.OpenURL(ShareTwitterPlayStore);
    }
    public void Main_GeneralShareUS()
    {
        string someSubject = "eg. subject";
        string someText = "eg. body text";

        // Builds an Android ACTION_SEND intent of type text/plain with subject and text extras
        // through Java interop. It then wraps the intent in a chooser titled "Share Via" and
        // starts it from the current Unity activity. These calls depend on the Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), someSubject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), someText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }
    //-----------------------Ratings-------------------

    public void RateUS_Never()
    {
        PlayTouch(Player.Null);
        // Each RateUS_ handler stores its answer under the "rate" key: "never", "later" or "yes".
        // It returns to Main and then calls DataIO.DataSave to write the value.
        DataIO.AddStr("rate", "never");
        Panel(SingletonComponent<Objects>.Instance.Main);
        DataIO.DataSave();

    }
    public void RateUS_Later()
    {
        PlayTouch(Player.Null);
        DataIO.AddStr("rate", "later");
        Panel(SingletonComponent<Objects>.Instance.Main);
        DataIO.DataSave();
    }
    public void RateUS_Yes()
    {
        PlayTouch(Player.Null);
        DataIO.AddStr("rate", "yes");
        // The store search is opened before the panel switch and the save.
        Application.OpenURL("market://search?q=pname:" + AndroidBundle);
        Panel(SingletonComponent<Objects>.Instance.Main);
        DataIO.DataSave();


    }


    public void StartRateUS()
    {

    }

    //----------------------NewGame Panel
    public void NewGamePanel_OpenApp()
    {

        // Logs the link and then opens it as-is. An empty NewGameLink is passed to OpenURL
        // unchanged.
        print(NewGameLink);
        Application.OpenURL(NewGameLink);
    }
    public void NewGamePanel_NotNow()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    public void NewGamePanel_Exit()
    {
        // Quits directly, unlike NewGamePanel_NotNow, which returns to Main.
        Application.Quit();
    }
    //-------------------------------------GameEnd
    public void GameEnd_Rematch()
    {
        // After closing the end UI and stopping the game, Main_Challenge runs its connection and
        // sign-in checks again. So a rematch here can land on the error or tutorial screens
        // instead of a new game.
        SingletonComponent<GameEndTweenController>.Instance.CloseUI();
        SingletonComponent<Controller>.Instance.StopGame();
       Main_Challenge();  
    }
    public void GameEnd_Main()
    {
        // Closes the end UI, then reuses Game_BackButton for the ad, the game stop and the return
        // to Main.
        SingletonComponent<GameEndTweenController>.Instance.CloseUI();
        Game_BackButton();
    }
    public void GameEnd_PlayRewarded()
    {
       
        PlayTouch(Player.Null);

        // Only requests the rewarded ad. Any change to game state is left to AdShowController.
        SingletonComponent<AdShowController>.Instance.ShowRewardedAd();
    }
    public void GameEnd_OpenLeaderBoard()
    {
       
        PlayTouch(Player.Null);

        // GameEnd_Main runs first and shows Main. OpenLeaderboard then replaces Main with
        // WaitPanel while the leaderboard request runs.
        GameEnd_Main();
        OpenLeaderboard();
    }
    public void ConnectionError_Main()
    {
        PlayTouch(Player.Null);
        // Clearing this flag means the next Main_Challenge call shows the tutorial page until
        // LoggedIn sets it again.
        SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = false;
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    public void ConnectionError_Quit()
    {
        Application.Quit();
    }

    //------ Profile
    public void Profile_Update()
    {
        PlayTouch(Player.Null);
        // WaitPanel stays up until a later Panel call replaces it. Profile_UpdateStatus is the
        // method here that shows Profile again.
        Panel(SingletonComponent<Objects>.Instance.WaitPanel);

        SingletonComponent<GameUserController>.Instance.UpdateUser();

    }
    /// <summary>
    /// Rebuilds the profile screen from an update result. All markers and labels are reset first.
    /// On success all three fields show OK. On failure only fields whose flag is false show an
    /// error and message, and the rest show no marker. Example: status false, uname true, pass
    /// false, mail true shows only the password error.
    /// </summary>
    public void Profile_UpdateStatus(bool status, bool uname, bool pass, bool mail)
    {
        SingletonComponent<NewApiObjects>.Instance.Profile_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Profile_EMailError.SetActive(false);

        SingletonComponent<NewApiObjects>.Instance.Profile_UsernameText.text = "Username:";
        SingletonComponent<NewApiObjects>.Instance.Profile_PasswordText.text = "Password:";
        SingletonComponent<NewApiObjects>.Instance.Profile_EMailText.text = "E-mail:";


        if (status)
        {

            SingletonComponent<NewApiObjects>.Instance.Profile_UsernameOk.SetActive(true);
            SingletonComponent<NewApiObjects>.Instance.Profile_PasswordOk.SetActive(true);
            SingletonComponent<NewApiObjects>.Instance.Profile_EMailOk.SetActive(true);

        }

        else
        {


            if (!uname)
            {
                SingletonComponent<NewApiObjects>.Instance.Profile_UsernameError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Profile_UsernameText.text = "Username: Error! Please select different username!";
            }
            if (!pass)
            {
                SingletonComponent<NewApiObjects>.Instance.Profile_PasswordError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Profile_PasswordText.text = "Password: Error! Please select different password!";
            }
            if (!mail)
            {
                SingletonComponent<NewApiObjects>.Instance.Profile_EMailError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Profile_EMailText.text = "E-Mail: Error! Please select different e-mail!";
            }

        }
        Panel(SingletonComponent<Objects>.Instance.Profile);
    }

    public void Profile_Back()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Settings);
    }

    //------------------------Login ---------------------------
    public void Login_Login()
    {
        // The wait screen is shown before the login request starts. The username and password are
        // read straight from the two input fields.
        PlayTouch(Player.Null);

        Panel(SingletonComponent<Objects>.Instance.WaitPanel);

        SingletonComponent<GameUserController>.Instance.Login(SingletonComponent<NewApiObjects>.Instance.Login_UsernameInputField.text, SingletonComponent<NewApiObjects>.Instance.Login_PasswordInputField.text);
    }
    public void Login_LoginStatus(bool status)
    {
        // Clears the earlier markers before showing the new result.
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordError.SetActive(false);

        if (status)
        {

            // Success only marks both fields OK and makes no Panel call, so the screen change is
            // left to other code such as LoggedIn.
            SingletonComponent<NewApiObjects>.Instance.Login_UsernameOk.SetActive(true);
            SingletonComponent<NewApiObjects>.Instance.Login_PasswordOk.SetActive(true);

        }

        else
        {
            SingletonComponent<NewApiObjects>.Instance.Login_UsernameError.SetActive(true);
            SingletonComponent<NewApiObjects>.Instance.Login_PasswordError.SetActive(true);
            // Failure marks both fields as errors and shows Login again, replacing the wait
            // screen.
            Panel(SingletonComponent<Objects>.Instance.Login);
        }
    }
    public void Login_Register()
    {

        // Resets all six register markers and puts back the plain field labels before the register
        // screen is shown.
        PlayTouch(Player.Null);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username:";
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordText.text = "Password:";
        SingletonComponent<NewApiObjects>.Instance.Register_EMailText.text = "E-mail:";



        Panel(SingletonComponent<Objects>.Instance.Register);
    }
    public void Login_Back()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Settings);
    }

    /// <summary>
    /// Sets both flags that Main_Challenge checks in its second gate, so a challenge can start
    /// directly from Main after this.
    /// </summary>
    public void LoggedIn()
    {
        SingletonComponent<GameUserController>.Instance.Signed = true;
        SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = true;
        Panel(SingletonComponent<Objects>.Instance.Main);
    }


    //------------------------------Register-----------------------

    public void Register_Register()
    {

        PlayTouch(Player.Null);
        // Shows the wait screen, then calls GameUserController.Register with no arguments from
        // this class.
        Panel(SingletonComponent<Objects>.Instance.WaitPanel);
        SingletonComponent<GameUserController>.Instance.Register();
    }
    public void Register_Privacy()
    {

        PlayTouch(Player.Null);
        // The register screen is shown again before the privacy page opens in the browser, so
        // returning to the app lands on the form.
        Panel(SingletonComponent<Objects>.Instance.Register);
        Application.OpenURL(ApiEndPoints.Privacy);
    }
    /// <summary>
    /// Rebuilds the register screen from a registration result. Labels are reset to the a-z/digit
    /// hint first. Both branches end on the Register screen. Example: status false, uname false,
    /// pass true, mail true gives a username error plus password and e-mail OK markers.
    /// </summary>
    public void Register_RegisterStatus(bool status, bool uname, bool pass, bool mail)
    {
        PlayTouch(Player.Null);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username: Please, use a-z and 1-9";
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordText.text = "Password: Please, use a-z and 1-9";
        SingletonComponent<NewApiObjects>.Instance.Register_EMailText.text = "E-mail:";

        // In this branch a false uname gets the "select different username" message, and no
        // username OK marker is shown even when uname is true. Password and e-mail show only OK
        // markers, never errors.
        if (status)
        {
            //already taken username 
            if (!uname)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username: Error! Please, select different username!";
            }
            if (pass)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(true);
            }
            if (mail)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(true);
            }

            Panel(SingletonComponent<Objects>.Instance.Register);
        }

        else
        {
    
            // In this branch each field shows either an error with its message or an OK marker, so
            // every field has exactly one marker.
            if (!uname)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username: Error! Please, use a-z and numbers!";
            }
            else
            {
                SingletonComponent<NewApiObjects>.Instance.Register_UsernameOk.SetActive(true);
            }
            if (!pass)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_PasswordError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Register_PasswordText.text = "Password: Error! Please, use a-z and numbers!";
            }
            else
            {
                SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(true);
            }
            if (!mail)
            {
                SingletonComponent<NewApiObjects>.Instance.Register_EMailError.SetActive(true);
                SingletonComponent<NewApiObjects>.Instance.Register_EMailText.text = "E-mail: Error! Please, select different e-mail!";
            }
            else
            {
                SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(true);
            }
            Panel(SingletonComponent<Objects>.Instance.Register);
        }
    }
    public void Register_Back()
    {
        PlayTouch(Player.Null);
        // Goes back to Main, not Settings as Login_Back does.
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    /// <summary>
    /// Resets markers and hint labels like Register_RegisterStatus does, and also empties the three
    /// input fields. It makes no Panel call.
    /// </summary>
    public void RegisterRefresh()
    {
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username: Please, use a-z and 1-9";
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordText.text = "Password: Please, use a-z and 1-9";
        SingletonComponent<NewApiObjects>.Instance.Register_EMailText.text = "E-mail:";

        SingletonComponent<NewApiObjects>.Instance.Register_UsernameInputField.text = "";
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordInputField.text = "";
        SingletonComponent<NewApiObjects>.Instance.Register_EMailInputField.text = "";
        
    }

    //----------------- leaderboard

    public void OpenLeaderboard()
    {

        // The wait screen is shown before ApiCall.LiderBoard is called. FillTheLeaderboard builds
        // the rows from ApiCall.LiderBoardItems.
        Panel(SingletonComponent<Objects>.Instance.WaitPanel);

        SingletonComponent<ApiCall>.Instance.LiderBoard();


        SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardUserMoreInfoPanel.SetActive(false);
        // The info title is hidden only when the stored "LeaderInfoUsed" string is exactly "true";
        // any other value, including a missing one, shows it.
        if (DataIO.ReadDataStr("LeaderInfoUsed") == "true")
        {
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardInFoTitle.SetActive(false);
        }
        else
        {
            SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardInFoTitle.SetActive(true);
        }

    }




    /// <summary>
    /// Rebuilds the leaderboard rows. It destroys the clones from the last fill, writes entry 0
    /// into the template row itself, and clones the template under the content transform for each
    /// later entry. Example: three entries give the template "1-name" plus two tracked clones
    /// "2-name" and "3-name". It makes no Panel call.
    /// </summary>
    public void FillTheLeaderboard()
    {
        if (liderBoardItems.Count > 0)
        {
            for (int i = 0; i < liderBoardItems.Count; i++)
            {
                Destroy(liderBoardItems[i]);
            }
        }
        // The list is cleared after the loop, so it never holds references to destroyed rows.
        liderBoardItems.Clear();
        // With a null or empty array, the old clones are still removed, but the template row keeps
        // whatever entry 0 it showed before.
        if (SingletonComponent<ApiCall>.Instance.LiderBoardItems != null)
        {
            for (int i = 0; i < SingletonComponent<ApiCall>.Instance.LiderBoardItems.Length; i++)
            {
                if (i == 0)
                {

                    SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardItem.GetComponent<WeeklyLeaderboardItem>().UserInfo = SingletonComponent<ApiCall>.Instance.LiderBoardItems[i];
                    SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardItem.GetComponent<WeeklyLeaderboardItem>().InfoText.text = (i + 1).ToString() + "-" + SingletonComponent<ApiCall>.Instance.LiderBoardItems[i].UserName;
                }
                else
                {
                    // Each clone copies the template as it stands, already holding entry 0, so
                    // both UserInfo and the label are overwritten straight after.
                    GameObject Item = Instantiate(SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardItem, SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardContent.transform);
                    Item.GetComponent<WeeklyLeaderboardItem>().UserInfo = SingletonComponent<ApiCall>.Instance.LiderBoardItems[i];
                    Item.GetComponent<WeeklyLeaderboardItem>().InfoText.text = (i + 1).ToString() + "-" + SingletonComponent<ApiCall>.Instance.LiderBoardItems[i].UserName;
                    // Only clones are tracked, so the template row survives every refill.
                    liderBoardItems.Add(Item);
                }

            }


        }
    }



    //----------------- leaderboard more

    public void WeeklyLeader_MoreInfoExit()
    {
        PlayTouch(Player.Null);
        // Closes the per-user detail panel and leaves the leaderboard screen showing.
        SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardUserMoreInfoPanel.SetActive(false);
    }

    public void WeeklyLeader_Exit()
    {
        PlayTouch(Player.Null);
        // The detail panel is hidden before leaving, so it is closed the next time the leaderboard
        // opens.
        SingletonComponent<NewApiObjects>.Instance.WeeklyLeaderboardUserMoreInfoPanel.SetActive(false);
        Panel(SingletonComponent<Objects>.Instance.Settings);
    }

    //----------------- Tutorial page
    public void CheallengeTutorialPage_Ok()
    {
        PlayTouch(Player.Null);
        // Ok leads to the register/login choice page, because Main_Challenge sends players here
        // when they are not yet signed in or not ready.
        Panel(SingletonComponent<Objects>.Instance.FirstRegOrLoginPage);
    }



    //---------------- PrivacyTutorial

    public void PrivacyTutorialPage_GDPR()
    {
        PlayTouch(Player.Null);
        // Hands the data request to the OptOutHandler on the GDPR object.
        SingletonComponent<Objects>.Instance.GDPR.GetComponent<OptOutHandler>().OpenDataURL();
    }
    public void PrivacyTutorialPage_OpenPrivacy()
    {
        PlayTouch(Player.Null);

        // Opens a fixed privacy page, while Register_Privacy opens ApiEndPoints.Privacy.
        Application.OpenURL("http://studio-site.example/Home/Privacy");
    }
    public void PrivacyTutorialPage_Ok()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Main);

    }


    //----------------- FirstRegOrLogin


    public void FirstRegOrLoginPage_Ok()
    {
        PlayTouch(Player.Null);
        Panel(SingletonComponent<Objects>.Instance.Main);
    }
    public void FirstRegOrLoginPage_Login()
    {
        PlayTouch(Player.Null);
        // Clears the login markers before showing Login, but leaves the input fields as they were.
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Login_PasswordError.SetActive(false);
        Panel(SingletonComponent<Objects>.Instance.Login);
    }
    public void FirstRegOrLoginPage_Register()
    {
        PlayTouch(Player.Null);
        // Resets the register markers and sets the plain field labels rather than the a-z/digit
        // hints that RegisterRefresh uses.
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailError.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_EMailOk.SetActive(false);
        SingletonComponent<NewApiObjects>.Instance.Register_UsernameText.text = "Username:";
        SingletonComponent<NewApiObjects>.Instance.Register_PasswordText.text = "Password:";
        SingletonComponent<NewApiObjects>.Instance.Register_EMailText.text = "E-mail:";

        Panel(SingletonComponent<Objects>.Instance.Register);


    }

    // ------------------------ Social Page

    public void Social_Facebook()
    {
        PlayTouch(Player.Null);

        // Same share link as Main_FacebookShare, with the click sound added.
        Application.OpenURL(ShareFacebookPlayStore);

    }
    public void Social_Twitter()
    {

        PlayTouch(Player.Null);
        Application.OpenURL(ShareTwitterPlayStore);
    }
    public void Social_RateUs()
    {
        PlayTouch(Player.Null);
        // Same store link as Main_RateUs, with the click sound added.
        Application.OpenURL("market://details?id=" + AndroidBundle);
    }
    public void Social_Back()
    {
        PlayTouch(Player.Null);
        // The social page is opened from Settings, so Back returns there.
        Panel(SingletonComponent<Objects>.Instance.Settings);
    }
}
#endregion
