/*
 * Keeps the signed-in player's record in memory, plus a second record that is filled in before it
 * is sent to the server. Register and UpdateUser check the input fields, build TempUser and pass
 * it to ApiCall; SaveTempUser then makes it current and writes it to disk. _Start runs a startup
 * coroutine that loads the ad config and, if "signed" is stored as "true", logs in again and picks
 * a panel. That coroutine works by polling status fields on ApiCall each frame and setting them
 * back to StandBy afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUserController : SingletonComponent<GameUserController> {

    /// <summary>
    /// Every pass-through property below reads or writes this object, so it has to be assigned
    /// before any of them is used.
    /// </summary>
    [SerializeField]
    User _current_user;
    /// <summary>
    /// Filled by Register or UpdateUser and made current only when SaveTempUser is called.
    /// </summary>
    [SerializeField]
    User _temp_user;

    public User GameUser {
        get { return _current_user; }
        set { _current_user = value; }
    }
    public User TempUser {
        get { return _temp_user; }
        set { _temp_user = value; }
    }

    public bool Signed { get; set; }
    public string UserName {
        get { return _current_user.UserName; }
        set { _current_user.UserName = value; }
    }
    public string Password {
        get { return _current_user.Password; }
        set { _current_user.Password = value; }
    }
    public string Mail {
        get { return _current_user.Mail; }
        set { _current_user.Mail = value; }
    }

    /// <summary>
    /// There is no setter; the country is set on TempUser and comes in through SaveTempUser.
    /// </summary>
    public string Country {
        get { return _current_user.Country; }
    }

    public int WeeklyScore {
        get { return _current_user.WeeklyScore; }
        set { _current_user.WeeklyScore = value; }
    }

    public int WeeklyMatch {
        get { return _current_user.WeeklyMatch; }
        set { _current_user.WeeklyMatch = value; }
    }

    /// <summary>
    /// Holds the password given to the most recent Login call.
    /// </summary>
    public string TempPassword { get; set; }

	/// <summary>
	/// Left empty, so startup work begins only when _Start is called.
	/// </summary>
	void Start () {
        
	}

    public void _Start() {
        StartCoroutine(_StartEnm());
    }

    /// <summary>
    /// Makes the candidate record current and writes it to disk through UserIO.
    /// </summary>
    public void SaveTempUser() {
        _current_user = _temp_user;

        UserIO.UserClassToDisc(_current_user);
    }

    /// <summary>
    /// WordsCheck runs on the username only after the email, username and password format checks
    /// all pass. When a format check fails, each result goes to the UI; when only WordsCheck fails,
    /// false is passed in the username position alone.
    /// </summary>
    public void Register() {

        bool check = false;
        bool _email_test = WordCheck.EmailCheck(SingletonComponent<NewApiObjects>.Instance.Register_EMailInputField.text);
        bool _username_test = WordCheck.UsernameCheck(SingletonComponent<NewApiObjects>.Instance.Register_UsernameInputField.text);
        bool _password_test = WordCheck.PasswordCheck(SingletonComponent<NewApiObjects>.Instance.Register_PasswordInputField.text);

        if(_email_test && _username_test && _password_test) {
            if(WordCheck.WordsCheck(SingletonComponent<NewApiObjects>.Instance.Register_UsernameInputField.text)) {
                check = true;
            }
            else {
                SingletonComponent<UIController>.Instance.Register_RegisterStatus(true, false, true, true);
            }
        }
        else {
            SingletonComponent<UIController>.Instance.Register_RegisterStatus(false, _username_test, _password_test, _email_test);
        }


        if(check) {
            TempUser = new User();

            TempUser.UserName = SingletonComponent<NewApiObjects>.Instance.Register_UsernameInputField.text;
            TempUser.Password = SingletonComponent<NewApiObjects>.Instance.Register_PasswordInputField.text;
            TempUser.Mail = SingletonComponent<NewApiObjects>.Instance.Register_EMailInputField.text;

            // A stored countryCode is used only when "country_status" is "true"; otherwise the
            // country is "N/A".
            if(DataIO.ReadDataStr("country_status") == "true")
                TempUser.Country = DataIO.ReadDataStr("countryCode");
            else
                TempUser.Country = "N/A";

            // Only sends the request; TempUser does not become GameUser here.
            SingletonComponent<ApiCall>.Instance.Register(TempUser);
        }
    }

    /// <summary>
    /// There are three outcomes: some field changed and the email is valid, so an update is sent;
    /// the email is invalid, so the error is shown even if nothing changed; or nothing changed, so
    /// the Profile panel is shown again.
    /// </summary>
    public void UpdateUser() {
        bool check = false;

        bool _email_test = WordCheck.EmailCheck(SingletonComponent<NewApiObjects>.Instance.Profile_EMailInputField.text);

        if(GameUser.UserName != SingletonComponent<NewApiObjects>.Instance.Profile_UsernameInputField.text ||
           GameUser.Password != SingletonComponent<NewApiObjects>.Instance.Profile_PasswordInputField.text ||
           GameUser.Mail != SingletonComponent<NewApiObjects>.Instance.Profile_EMailInputField.text) {
            check = true;
        }

        if(check && _email_test) {
            TempUser = new User();
            // Id and weekly stats are copied so the update request keeps them.
            TempUser.UserId = _current_user.UserId;
            TempUser.WeeklyScore = _current_user.WeeklyScore;
            TempUser.WeeklyMatch = _current_user.WeeklyMatch;

            // Whichever branch runs, each field ends up equal to the input text, since the else
            // case applies only when the two already match.
            if(GameUser.UserName != SingletonComponent<NewApiObjects>.Instance.Profile_UsernameInputField.text)
                TempUser.UserName = SingletonComponent<NewApiObjects>.Instance.Profile_UsernameInputField.text;
            else
                TempUser.UserName = GameUser.UserName;

            if(GameUser.Password != SingletonComponent<NewApiObjects>.Instance.Profile_PasswordInputField.text)
                TempUser.Password = SingletonComponent<NewApiObjects>.Instance.Profile_PasswordInputField.text;
            else
                TempUser.Password = GameUser.Password;

            if(GameUser.Mail != SingletonComponent<NewApiObjects>.Instance.Profile_EMailInputField.text)
                TempUser.Mail = SingletonComponent<NewApiObjects>.Instance.Profile_EMailInputField.text;
            else
                TempUser.Mail = GameUser.Mail;

            // When countryCode is stored as "false", Country keeps whatever new User() gave it.
            if(DataIO.ReadDataStr("countryCode") != "false")
                TempUser.Country = DataIO.ReadDataStr("countryCode");

            SingletonComponent<ApiCall>.Instance.update(TempUser);
        }
        else if(!_email_test) {
            SingletonComponent<UIController>.Instance.Profile_UpdateStatus(false, true, true, false);
        }
        else {
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Profile);
        }
    }

    public void Login(string uname, string pass) {
        // The password is stored before the request is sent, so it is already there when ApiCall
        // handles the answer.
        TempPassword = pass;

        SingletonComponent<ApiCall>.Instance.Login(false, uname, pass);
    }

    /// <summary>
    /// After these values are saved, the next _StartEnm takes the unsigned branch, and because
    /// "reg" is "true" it shows Main, not PrivacyTutorial.
    /// </summary>
    public void LogOut() {
        DataIO.AddStr("reg", "true");
        DataIO.AddStr("signed", "false");
        DataIO.AddInt(UserKeys.UserId, -1);
        DataIO.DataSave();

        Signed = false;
        SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Main);
    }

    public void UpdateWeeklyScore() {
        SingletonComponent<ApiCall>.Instance.WeeklyScoreUpdate();
    }
    public void UpdateWeeklyMatch() {
        SingletonComponent<ApiCall>.Instance.WeeklyMatchUpdate();
    }


    IEnumerator _StartEnm() {
        SingletonComponent<ApiCall>.Instance.GetAdConfig();

        // Polls every frame; any status other than True, failures included, keeps it waiting.
        while(SingletonComponent<ApiCall>.Instance.AdConfigStatus != ApiStatus.True)
            yield return null;

        SingletonComponent<ApiCall>.Instance.AdConfigStatus = ApiStatus.StandBy;

        if(DataIO.ReadDataStr("signed") == "true") {
            SingletonComponent<ApiCall>.Instance.Login(true, null, null);
            // The first Login argument is true and no name or password is given, so this is the
            // login from stored data; the loop waits until TokenStatus leaves Running.
            while(SingletonComponent<ApiCall>.Instance.TokenStatus == ApiStatus.Running)
                yield return null;

            if(SingletonComponent<ApiCall>.Instance.TokenStatus == ApiStatus.True) {
                // Set to Running here before waiting, so an old StandBy or True value cannot end
                // the loop early; ApiCall has to change it.
                SingletonComponent<ApiCall>.Instance.GetUserStatus = ApiStatus.Running;

                while(SingletonComponent<ApiCall>.Instance.GetUserStatus == ApiStatus.Running)
                    yield return null;
                // Both outcomes show Main; only ChallengeModeIsReadyToPlay is different.
                if(SingletonComponent<ApiCall>.Instance.GetUserStatus == ApiStatus.True) {
                    SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = true;

                    SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Main);
                }
                else {
                    SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = false;
                    SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Main);
                }
            }
            else if(SingletonComponent<ApiCall>.Instance.TokenStatus == ApiStatus.False) {
                SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = false;
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Main);
            }
            else if(SingletonComponent<ApiCall>.Instance.TokenStatus == ApiStatus.ConnectionError) {
                SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = false;
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.ConnectionError);
            }
            else if(SingletonComponent<ApiCall>.Instance.TokenStatus == ApiStatus.BadRequest) {
                SingletonComponent<Controller>.Instance.ChallengeModeIsReadyToPlay = false;
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.FirstRegOrLoginPage);
            }

            // Both statuses are reset after every outcome. A TokenStatus that none of the branches
            // handle shows no panel.
            SingletonComponent<ApiCall>.Instance.TokenStatus = ApiStatus.StandBy;
            SingletonComponent<ApiCall>.Instance.GetUserStatus = ApiStatus.StandBy;
        }
        else {
            // A device that never saved "reg" as "true" sees the privacy tutorial first.
            if(DataIO.ReadDataStr("reg") != "true")
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.PrivacyTutorial);
            else
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Main);
        }
    }

}
