/*
 * Wraps the game's HTTP traffic to the backend and to an IP location service. Each public method
 * builds a WWW request and starts a coroutine that waits for it, then writes the outcome into
 * status fields, into DataIO storage and into other singletons. Login is a chain of three
 * requests: Token posts the credentials and saves the token type and access token, ETokenUpdate
 * saves the user id it returns, and EGetUser fetches the user and marks the player signed in.
 * Every authorized call builds its Authorization header from the saved token, so Token must have
 * succeeded first. Start sets six status fields to StandBy and asks for the country.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using System;
using UnityEngine.UI;
using TMPro;
using System.Text.RegularExpressions;

public class ApiCall : SingletonComponent<ApiCall>
{
    /// <summary>
    /// Ad and cross-promotion config parsed by getAdConfig. When the request or the parse fails, it
    /// is replaced by an Api holding fixed fallback values.
    /// </summary>
    [HideInInspector]
    public Api JData;

    /// <summary>
    /// Raised when getAdConfig finishes, whether the request succeeded or failed.
    /// </summary>
    [HideInInspector]
    public bool isApiReady;


    private bool _didIt;


    /// <summary>
    /// Raised at the end of getCountry on every path. It stays false in a session where GetCountry
    /// skips the request.
    /// </summary>
    [HideInInspector]
    public bool CountryReady;
    /// <summary>
    /// Country code taken from the location reply, or "NULL" when the request reported an error.
    /// </summary>
    [HideInInspector]
    public string CountryCode;

    /// <summary>
    /// These fields record per-request progress for callers to poll. The call methods set most of
    /// them to Running, and the matching coroutine sets the outcome.
    /// </summary>
    [HideInInspector]
    public ApiStatus RegisterStatus;
    [HideInInspector]
    public ApiStatus UpdateStatus;
    [HideInInspector]
    public ApiStatus TokenStatus;
    [HideInInspector]
    public ApiStatus UpdateTokenStatus;
    [HideInInspector]
    public ApiStatus GetUserStatus;
    [HideInInspector]
    public ApiStatus AdConfigStatus;
    [HideInInspector]
    public ApiStatus CountryStatus;




    /// <summary>
    /// Filled by EGetTop50Weekly just before it asks the UI to fill the leaderboard.
    /// </summary>
    [HideInInspector]
    public UserLider[] LiderBoardItems;


    // Use this for initialization
    void Start()
    {
        // StandBy means the request has not been made yet in this session.
        RegisterStatus = ApiStatus.StandBy;
        TokenStatus = ApiStatus.StandBy;
        UpdateTokenStatus = ApiStatus.StandBy;
        GetUserStatus = ApiStatus.StandBy;
        AdConfigStatus = ApiStatus.StandBy;
        CountryStatus = ApiStatus.StandBy;
        // Runs at startup unless an earlier session already stored a successful lookup.
        GetCountry();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plain GET to the ad config endpoint. getAdConfig sets the status to True when it completes,
    /// and GetNewGameIMG sets it True again after the image load.
    /// </summary>
    public void GetAdConfig()
    {
        AdConfigStatus = ApiStatus.Running;
        WWW www = new WWW(ApiEndPoints.host + ApiEndPoints.AdConfig);
        StartCoroutine(getAdConfig(www));
    }

    public void GetCountry()
    {

        // country_status is stored as "true" only after a successful lookup, so a success is not
        // repeated on later launches. A failure stores "false", and the next Start tries again.
        if (DataIO.ReadDataStr("country_status") != "true")
        {
            CountryStatus = ApiStatus.Running;
            WWW www = new WWW(ApiEndPoints.IpLocation);
            StartCoroutine(getCountry(www));
        }

    }

    #region Login,Register
    /// <summary>
    /// Only forwards to Token. With auto true, the stored credentials are used and username and
    /// password are ignored.
    /// </summary>
    public void Login(bool auto, string username, string password)
    {
        Token(auto, username, password);
    }

    /// <summary>
    /// Posts the user's fields as a form. On success, ERegister logs in automatically.
    /// </summary>
    public void Register(User user)
    {
        RegisterStatus = ApiStatus.Running;
        WWWForm data = new WWWForm();
        data.AddField(UserKeys.UserName, user.UserName);
        data.AddField(UserKeys.Password, user.Password);
        data.AddField(UserKeys.Mail, user.Mail);
        data.AddField(UserKeys.Country, user.Country);
        WWW www = new WWW(ApiEndPoints.host + ApiEndPoints.register, data);
        StartCoroutine(ERegister(www, user));
    }
    #endregion



    #region Token

    /// <summary>
    /// Posts the profile form to the update path with the user id appended, authorized with the
    /// saved token. EUpdate reads the reply as a boolean array.
    /// </summary>
    public void update(User user)
    {
        string url = ApiEndPoints.host + ApiEndPoints.update + user.UserId;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWWForm data = new WWWForm();
        data.AddField(UserKeys.UserId, user.UserId);
        data.AddField(UserKeys.UserName, user.UserName);
        data.AddField(UserKeys.Password, user.Password);
        data.AddField(UserKeys.Mail, user.Mail);
        data.AddField(UserKeys.Country, user.Country);
        // Sending the form's raw bytes lets the custom Authorization header travel with them.
        byte[] formData = data.data;
        WWW www = new WWW(url, formData, headers);
        StartCoroutine(EUpdate(www, user));
    }

    /// <summary>
    /// Sends the saved token to the UpdateToken endpoint. ETokenUpdate treats the whole reply body
    /// as the user id.
    /// </summary>
    public void updateToken()
    {
        UpdateTokenStatus = ApiStatus.Running;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWW www = new WWW(ApiEndPoints.host + ApiEndPoints.updatetoken, null, headers);
        StartCoroutine(ETokenUpdate(www));
    }

    #endregion


    #region GetUser
    /// <summary>
    /// Appends the user id saved by ETokenUpdate to the path, so this call depends on a successful
    /// token update.
    /// </summary>
    public void GetUser()
    {
        GetUserStatus = ApiStatus.Running;
        string url = ApiEndPoints.host + ApiEndPoints.getuser + DataIO.ReadDataStr(UserKeys.UserId);
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWW www = new WWW(url, null, headers);
        StartCoroutine(EGetUser(www));
    }
    #endregion

    #region ScoreUpdate

    /// <summary>
    /// Posts the weekly score held by GameUserController for the current GameUser's id.
    /// EWeeklyScore waits for the reply but does not read it.
    /// </summary>
    public void WeeklyScoreUpdate()
    {
        
        string url = ApiEndPoints.host + ApiEndPoints.Score + SingletonComponent<GameUserController>.Instance.GameUser.UserId;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWWForm data = ApiForms.WeeklyScore();
        byte[] formData = data.data;
        WWW www = new WWW(url,formData, headers);
        StartCoroutine(EWeeklyScore(www));
    }

    /// <summary>
    /// Same shape as WeeklyScoreUpdate, but it sends the weekly match count to the match path.
    /// </summary>
    public void WeeklyMatchUpdate()
    {
        string url = ApiEndPoints.host + ApiEndPoints.Match + SingletonComponent<GameUserController>.Instance.GameUser.UserId;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWWForm data = ApiForms.WeeklyMatch();
        byte[] formData = data.data;
        WWW www = new WWW(url, formData, headers);
        StartCoroutine(EWeeklyMatch(www));
    }
    #endregion

    #region LiderBoard
    /// <summary>
    /// The reply arrives in EGetTop50Weekly, which fills LiderBoardItems and opens the leaderboard
    /// panel.
    /// </summary>
    public void LiderBoard()
    {
        string url = ApiEndPoints.host + ApiEndPoints.top50weekly;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWW www = new WWW(url, null, headers);
        StartCoroutine(EGetTop50Weekly(www));
    }

    public void Date()
    {
        string url = ApiEndPoints.host + ApiEndPoints.Date;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", DataIO.ReadDataStr("token_type") + " " + DataIO.ReadDataStr("access_token"));
        WWW www = new WWW(url, null, headers);
        StartCoroutine(EDate(www));
    }
    #endregion

    #region EnumOperations

    /// <summary>
    /// Posts an OAuth password grant as a urlencoded form. With auto true, the credentials are read
    /// from storage and the stored password is also copied to TempPassword, which EGetUser later
    /// puts into the fetched user.
    /// </summary>
    public void Token(bool auto, string username, string password)
    {
        TokenStatus = ApiStatus.Running;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Accept", "application/json");
        headers.Add("Content-Type", "application/x-www-form-urlencoded");
        WWWForm data = new WWWForm();
        if (auto)
        {
            data.AddField("grant_type", "password");
            data.AddField("username", DataIO.ReadDataStr(UserKeys.UserName));
            data.AddField("password", DataIO.ReadDataStr(UserKeys.Password));
            SingletonComponent<GameUserController>.Instance.TempPassword = DataIO.ReadDataStr(UserKeys.Password);

        }
        else
        {
            data.AddField("grant_type", "password");
            data.AddField("username", username);
            data.AddField("password", password);

        }
        // EToken saves the returned token and continues the login chain.
        byte[] formData = data.data;
        WWW www = new WWW(ApiEndPoints.host + ApiEndPoints.Token, formData, headers);
        StartCoroutine(EToken(www));
    }
    #endregion

    #region Enums

    /// <summary>
    /// Parses the config, shows the promoted game's title and link picked by AndroidGameNumber, and
    /// starts the download of its image. On a request error or any exception, both readiness flags
    /// are still raised and JData becomes an Api with fixed values, for example
    /// AndroidAdAfterGameTime 2 and AndroidAdInGameTime 0, so AdController can proceed either way.
    /// </summary>
    private IEnumerator getAdConfig(WWW www)
    {
        yield return www;
        // Set to True before parsing, whatever the outcome.
        SingletonComponent<ApiCall>.Instance.AdConfigStatus = ApiStatus.True;
        if (www.error == null)
        {
            try
            {
                JData = JsonMapper.ToObject<Api>(www.text);
                if (JData.AndroidGames != null)
                {
                    // AndroidGameNumber indexes AndroidGames. An out-of-range index throws, and
                    // the catch below then applies the fallback config.
                    SingletonComponent<Objects>.Instance.NewGameTitle.GetComponent<TextMeshProUGUI>().text = JData.AndroidGames[JData.AndroidGameNumber].Title;
                    SingletonComponent<UIController>.Instance.NewGameLink = JData.AndroidGames[JData.AndroidGameNumber].Link;

                    StartCoroutine(GetNewGameIMG(JData.AndroidGames[JData.AndroidGameNumber].Img));
                }
                else
                {
                    SingletonComponent<UIController>.Instance.NewGameApiReady = false;
                }
                isApiReady = true;
                SingletonComponent<AdController>.Instance.ApiReady = true;
            }
            catch (Exception)
            {
                isApiReady = true;
                SingletonComponent<AdController>.Instance.ApiReady = true;
                SingletonComponent<UIController>.Instance.NewGameApiReady = false;
                JData = new Api();
                JData.AndroidUnitFromApi = false;
                JData.AndroidOfflineAdCountry = 0;
                JData.Ok = false;
                JData.AndroidAdSequence = 0;
                JData.AndroidAdInGameTime = 0;
                JData.AndroidAdAfterGameTime = 2;
            }
        }
        else
        {
            isApiReady = true;
            SingletonComponent<AdController>.Instance.ApiReady = true;
            SingletonComponent<UIController>.Instance.NewGameApiReady = false;
            JData = new Api();
            JData.AndroidUnitFromApi = false;
            JData.AndroidOfflineAdCountry = 0;
            JData.Ok = false;
            JData.AndroidAdSequence = 0;
            JData.AndroidAdInGameTime = 0;
            JData.AndroidAdAfterGameTime = 2;
        }
    }



    /// <summary>
    /// Parses the body before checking for an error, so an unparsable reply goes to the catch. On
    /// success it stores country_status and countryCode, sets the USA flag on AdShowController and
    /// records CountryCode. Every path ends with CountryReady raised and a save.
    /// </summary>
    private IEnumerator getCountry(WWW www)
    {
        yield return www;
        try
        {
            JsonData data = JsonMapper.ToObject(www.text);
            if (www.error == null)
            {
                DataIO.AddStr("country_status", "true");
                // Each field is read with the JsonData indexer, so a reply missing any of them
                // throws and is handled by the catch.
                Dictionary<string, object> location = new Dictionary<string, object>
                {
                    {"as",data["as"].ToString() },
                    {"city",data["city"].ToString() },
                    {"country",data["country"].ToString() },
                    {"countryCode",data["countryCode"].ToString() },
                    {"isp",data["isp"].ToString() },
                    {"query",data["query"].ToString() },
                    {"regionName",data["regionName"].ToString() },
                    {"timezone",data["timezone"].ToString() }
                };

                DataIO.AddStr("countryCode", location["countryCode"].ToString());

                // For example, a countryCode of "US" sets USA to true, and "DE" sets it to false.
                if (location["countryCode"].ToString() == "US")
                {
                    SingletonComponent<AdShowController>.Instance.USA = true;
                }
                else
                {
                    SingletonComponent<AdShowController>.Instance.USA = false;
                }



                CountryCode = location["countryCode"].ToString();
                CountryStatus = ApiStatus.True;

            }
            else
            {
                CountryStatus = ApiStatus.False;
                DataIO.AddStr("country_status", "false");
                CountryCode = "NULL";
            }
        }
        catch (Exception)
        {
            DataIO.AddStr("country_status", "false");
            CountryStatus = ApiStatus.False;
            CountryReady = true;
        }
        CountryReady = true;
        DataIO.DataSave();
    }


    /// <summary>
    /// Downloads the promoted game's image and wraps it in a sprite that covers the whole texture,
    /// with a centered pivot and 100 pixels per unit. It puts the sprite on NewGameImage, and
    /// NewGameApiReady reports whether this worked.
    /// </summary>
    private IEnumerator GetNewGameIMG(string url)
    {
        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {

            // The texture is sized from the downloaded image before LoadImageIntoTexture fills it.
            Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(texture);
            Rect rec = new Rect(0, 0, texture.width, texture.height);
            Sprite acSprite = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
            SingletonComponent<Objects>.Instance.NewGameImage.GetComponent<Image>().sprite = acSprite;
            SingletonComponent<UIController>.Instance.NewGameApiReady = true;
            www.Dispose();
        }
        else
        {
            SingletonComponent<UIController>.Instance.NewGameApiReady = false;
            www.Dispose();
        }
        AdConfigStatus = ApiStatus.True;
    }


    /// <summary>
    /// Success is recognized by "access_token" appearing in the body. The token is saved before
    /// updateToken runs, because that request reads its header from storage. A body without the
    /// token shows the login failure and the login panel. An error of exactly "400 Bad Request"
    /// maps to BadRequest, and any other error maps to ConnectionError.
    /// </summary>
    private IEnumerator EToken(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            if (www.text.Contains("access_token"))
            {
                TokenStatus = ApiStatus.True;
                Token token = JsonMapper.ToObject<Token>(www.text);
                DataIO.AddStr("token_type", token.token_type);
                DataIO.AddStr("access_token", token.access_token);
                DataIO.DataSave();
                updateToken();
            }
            else
            {
                TokenStatus = ApiStatus.False;
                SingletonComponent<UIController>.Instance.Login_LoginStatus(false);
                SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.Login);
            }
        }
        else if (www.error == "400 Bad Request")
        {
            TokenStatus = ApiStatus.BadRequest;
        }
        else
        {
            TokenStatus = ApiStatus.ConnectionError;
        }
    }



    /// <summary>
    /// A reply of the literal text false means the registration was refused, and any other body
    /// counts as success. On success, SaveTempUser runs before Login(true), which reads the
    /// username and password from storage.
    /// </summary>
    private IEnumerator ERegister(WWW www, User user)
    {
        yield return www;
        print(www.text);
        print(www.error);
        if (www.error == null)
        {
            if (www.text == "false")
            {
                RegisterStatus = ApiStatus.False;
                SingletonComponent<UIController>.Instance.Register_RegisterStatus(true, false, true, true);
            }
            else
            {
                DataIO.AddStr("reg", "true");
                DataIO.DataSave();
                SingletonComponent<GameUserController>.Instance.SaveTempUser();
                RegisterStatus = ApiStatus.True;
                Login(true, null, null);
                SingletonComponent<UIController>.Instance.RegisterRefresh();
            }
        }
        else
        {
            RegisterStatus = ApiStatus.ConnectionError;
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.ConnectionError);
        }
    }


    private IEnumerator EUpdate(WWW www, User user)
    {
        yield return www;
        if (www.error == null)
        {
            // Only the first element decides the result. An empty array throws here, and nothing
            // in this coroutine catches it.
            bool[] states = JsonMapper.ToObject<bool[]>(www.text);
            if (!states[0])
            {
                SingletonComponent<UIController>.Instance.Profile_UpdateStatus(false, false, false, false);
                UpdateStatus = ApiStatus.False;
            }
            else
            {
                UpdateStatus = ApiStatus.True;
                SingletonComponent<GameUserController>.Instance.SaveTempUser();
                SingletonComponent<UIController>.Instance.Profile_UpdateStatus(true, true, true, true);

            }
        }
        else
        {
            UpdateStatus = ApiStatus.ConnectionError;
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.ConnectionError);

        }
    }


    /// <summary>
    /// Stores the whole reply text under the UserId key. GetUser then reads it back from storage to
    /// build its URL.
    /// </summary>
    private IEnumerator ETokenUpdate(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            UpdateTokenStatus = ApiStatus.True;
            DataIO.AddStr(UserKeys.UserId, www.text);
            DataIO.DataSave();
            GetUser();
        }
        else
        {
            UpdateTokenStatus = ApiStatus.ConnectionError;
        }

    }


    /// <summary>
    /// Only waits for the request to finish. The reply is not read.
    /// </summary>
    private IEnumerator EWeeklyScore(WWW www)
    {
        yield return www;
    }

    private IEnumerator EWeeklyMatch(WWW www)
    {
        yield return www;
    }





    /// <summary>
    /// Overwrites the fetched user's password with TempPassword, writes the user to storage and
    /// makes it the GameUser. It then saves the signed flag and switches the UI to its logged-in
    /// state.
    /// </summary>
    private IEnumerator EGetUser(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            GetUserStatus = ApiStatus.True;
            User jsonUser = JsonMapper.ToObject<User>(www.text);
            jsonUser.Password = SingletonComponent<GameUserController>.Instance.TempPassword;
            UserIO.UserClassToDisc(jsonUser);
            SingletonComponent<GameUserController>.Instance.GameUser = jsonUser;
            DataIO.AddStr("signed", "true");
            DataIO.DataSave();
            SingletonComponent<UIController>.Instance.LoggedIn();
            print(www.text);
        }
        else
        {
            GetUserStatus = ApiStatus.ConnectionError;
        }
    }



    /// <summary>
    /// On an error it shows the connection error panel instead of the leaderboard.
    /// </summary>
    private IEnumerator EGetTop50Weekly(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            LiderBoardItems = JsonMapper.ToObject<UserLider[]>(www.text);
            SingletonComponent<UIController>.Instance.FillTheLeaderboard();
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.WeeklyLeaderboard);
        }
        else
        {
            SingletonComponent<UIController>.Instance.Panel(SingletonComponent<Objects>.Instance.ConnectionError);
        }
    }

    /// <summary>
    /// Waits for the reply without reading it.
    /// </summary>
    private IEnumerator EDate(WWW www)
    {
        yield return www;
    }
    #endregion
}
