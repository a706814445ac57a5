/*
 * Singleton holding Inspector references for the profile, login, register and weekly leaderboard
 * screens: TextMeshPro labels, input fields and an Ok and an Error object for each username,
 * password and e-mail entry. It has no logic of its own; other scripts reach these through
 * SingletonComponent<NewApiObjects>.Instance.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class NewApiObjects : SingletonComponent<NewApiObjects>
{
    [Header("Profile")]
    public TextMeshProUGUI Profile_UsernameText;
    public TMP_InputField Profile_UsernameInputField;

    public TextMeshProUGUI Profile_PasswordText;
    public TMP_InputField Profile_PasswordInputField;

    public TextMeshProUGUI Profile_EMailText;
    public TMP_InputField Profile_EMailInputField;

    public TextMeshProUGUI Profile_WeeklyScoreText;
    public TextMeshProUGUI Profile_WeeklyMatchText;

    /// <summary>
    /// The Ok and Error objects are plain GameObjects; this class never toggles them.
    /// </summary>
    public GameObject Profile_UsernameOk;
    public GameObject Profile_UsernameError;

    public GameObject Profile_PasswordOk;
    public GameObject Profile_PasswordError;

    public GameObject Profile_EMailOk;
    public GameObject Profile_EMailError;


    [Header("Login")]
    public TMP_InputField Login_UsernameInputField;
    public TMP_InputField Login_PasswordInputField;

    public GameObject Login_UsernameOk;
    public GameObject Login_UsernameError;

    public GameObject Login_PasswordOk;
    public GameObject Login_PasswordError;


    [Header("Register")]
    public TextMeshProUGUI Register_UsernameText;
    public TMP_InputField Register_UsernameInputField;

    public TextMeshProUGUI Register_PasswordText;
    public TMP_InputField Register_PasswordInputField;

    public TextMeshProUGUI Register_EMailText;
    public TMP_InputField Register_EMailInputField;

    public GameObject Register_UsernameOk;
    public GameObject Register_UsernameError;

    public GameObject Register_PasswordOk;
    public GameObject Register_PasswordError;

    public GameObject Register_EMailOk;
    public GameObject Register_EMailError;

    [Header("Weekly Leaderboard")]
    public GameObject WeeklyLeaderboardInFoTitle;
    public GameObject WeeklyLeaderboardContent;
    public GameObject WeeklyLeaderboardItem;

    /// <summary>
    /// The panel and its four texts below are set only when the opened row has UserInfo.
    /// </summary>
    public GameObject WeeklyLeaderboardUserMoreInfoPanel;
    public TextMeshProUGUI WeeklyLeaderboard_MoreInfoUserName;
    public TextMeshProUGUI WeeklyLeaderboard_MoreInfoScore;
    public TextMeshProUGUI WeeklyLeaderboard_MoreInfoMatch;
    public TextMeshProUGUI WeeklyLeaderboard_MoreInfoCountry;


}
