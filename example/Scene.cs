// The engine host's part: builds in code the scene the game's scripts expect (what the engine's
// editor would hold), with one object for every field of Objects and NewApiObjects, and the prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Panel roots are made as UI objects straight under the scene root before any field, since the
    /// parent rules below route fields to these names. Show lists them in this order.
    /// </summary>
    public static readonly string[] Panels = { "Main", "Options", "Game", "NewGame", "GameEndPanel", "WaitPanel", "Settings", "Profile",
        "Register", "Login", "WeeklyLeaderboard", "ConnectionError", "ChallengeTutorialPage", "PrivacyTutorial", "FirstRegOrLoginPage", "SocialPage" };
    /// <summary>
    /// Texts, Images and Buttons name objects that get those components after every field exists;
    /// each name must by then be a key of named, or the lookup throws.
    /// </summary>
    static readonly string[] Texts = { "VersionName", "Wind", "BlueScore", "RedScore", "BlackScore", "NewGameTitle", "Settings_LogInLogout", "Main_Score",
        "NoAds", "Main_ChallengeButtonText", "Main_LeaderboardText", "F", "T", "GameEnd_Status", "GameEnd_Score", "GameEnd_MatchScore", "GameEnd_BestScore" };
    static readonly string[] Images = { "Main_ScoreBG", "Main_ChallengeButton", "Main_Leaderboard", "NewGameImage" };
    /// <summary>
    /// The GameEnd_ entries, in this order, also become GameEndTweenController.Btns.
    /// </summary>
    static readonly string[] Buttons = { "Main_ChallengeButton", "Main_Leaderboard", "NoAds", "F", "T",
        "GameEnd_MainButton", "GameEnd_RematchButton", "GameEnd_LeaderboardButton", "GameEnd_CloseButton" };
    /// <summary>
    /// These Objects fields are plain objects without a RectTransform, and they sit directly under
    /// the scene root.
    /// </summary>
    static readonly string[] WorldObjects = { "CameraFilter", "MainBG", "MainSunStar", "VersionName", "HeadStar", "PLayingLogowalls" };
    /// <summary>
    /// Holds every object made through Add, keyed by name, with array elements as Name[0], Name[1]
    /// and so on, plus the root. A later object of the same name replaces the entry.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public static GameObject Root { get; private set; }

    public static void Build()
    {
        named.Clear();
        // The root is marked as a prefab while it is built, so adding scripts runs no Awake or
        // OnEnable until Host.Load clears the mark.
        Root = new GameObject("Scene") { isPrefab = true };
        named["Scene"] = Root;
        // One object carries both field holders and all twelve controller scripts.
        GameObject managers = Add("Managers", Root, false);
        var objects = managers.AddComponent<Objects>();
        var apiObjects = managers.AddComponent<NewApiObjects>();
        foreach (Type type in new[] { typeof(Controller), typeof(UIController), typeof(ApiCall), typeof(GameUserController), typeof(AdController),
            typeof(AdShowController), typeof(BotController), typeof(PlayingLogoController), typeof(GameEndTweenController),
            typeof(AnalyticController), typeof(PushController), typeof(TweenSetup) })
            managers.AddComponent(type);

        GameObject camera = Add("Main Camera", Root, false);
        // The MainCamera tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -12);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        GameObject sounds = Add("Sounds", Root, false);
        for (int i = 0; i < 11; i++)
            sounds.AddComponent<AudioSource>();

        // Panels come first, because ObjectsParent and ApiObjectsParent return their names for
        // Make to look up in named.
        foreach (string panel in Panels)
            Add(panel, Root, true);
        // Each public field gets what Make returns: an existing object, a component on a new
        // object, an array, prefabs or null.
        foreach (FieldInfo field in typeof(Objects).GetFields())
            field.SetValue(objects, Make(field, ObjectsParent(field.Name)));
        foreach (FieldInfo field in typeof(NewApiObjects).GetFields())
            field.SetValue(apiObjects, Make(field, ApiObjectsParent(field.Name)));

        foreach (string name in Texts)
            named[name].AddComponent<TextMeshProUGUI>();
        foreach (string name in Images)
            named[name].AddComponent<Image>();
        foreach (string name in Buttons)
            named[name].AddComponent<Button>();
        named["CameraFilter"].AddComponent<SpriteRenderer>();
        named["GDPR"].AddComponent<OptOutHandler>();
        named["MainSunStar"].AddComponent<SunStar>();
        // The first of the two logo walls is the ground that Hit reports contacts with.
        named["PLayingLogowalls[0]"].tag = "Ground";
        // Any named object whose name contains StarEffect, array elements included, gets a
        // ScoreStarTween.
        foreach (string name in named.Keys.Where(n => n.Contains("StarEffect")))
            named[name].AddComponent<ScoreStarTween>();
        foreach (string name in new[] { "BlueScores", "RedScores", "BlackScores" })
        {
            named[name].transform.position = new Vector3(name == "BlueScores" ? 3 : -3, 0, 0); // on its player's side, before it slides in
            // Each score text's fromPos refers to its own object.
            named[name].AddComponent<ScoreTextTween>().fromPos = named[name];
        }
        // HeadStar starts inactive, so Host.Load passes over it and its StarScript does not wake
        // with the scene.
        named["HeadStar"].SetActive(false);
        named["HeadStar"].AddComponent<StarScript>();
        // This is the only item under the leaderboard content, so "item 1" opens it; its InfoText
        // sits on the same object.
        var item = named["WeeklyLeaderboardItem"].AddComponent<WeeklyLeaderboardItem>();
        item.InfoText = item.gameObject.AddComponent<TextMeshProUGUI>();
        // Btns holds MainButton, RematchButton, LeaderboardButton and CloseButton, in Buttons
        // order.
        managers.GetComponent<GameEndTweenController>().Btns = Buttons.Where(n => n.StartsWith("GameEnd_")).Select(n => named[n].GetComponent<Button>()).ToArray();
        managers.GetComponent<PlayingLogoController>().PlayingLogo = PlayingLogo();

        // Loading comes last, so Awake and OnEnable see every field, component and tag set above.
        Host.Load(Root);
    }

    // What the game shows in a match starts hidden, as saved in the scene.
    static GameObject Add(string name, GameObject parent, bool ui)
    {
        // UI objects get a RectTransform in place of a plain Transform.
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.parent = parent?.transform;
        // Only direct children of the Game panel start inactive. With no parent, parent?.name is
        // null and the object stays active.
        go.SetActive(parent?.name != "Game");
        return named[name] = go;
    }

    static object Make(FieldInfo field, string parent)
    {
        string name = field.Name;
        // A name already made, such as a panel or an earlier field, returns that object, so two
        // fields can share one.
        if (named.ContainsKey(name))
            return named[name];
        // Audios and every field whose name starts with Player stay null.
        if (name == "Audios" || name.StartsWith("Player"))
            return null;
        // A name starting with Left or Right and containing Boy or Girl gets a wrestler prefab,
        // outside the scene, on the side its name starts with.
        if ((name.StartsWith("Left") || name.StartsWith("Right")) && (name.Contains("Boy") || name.Contains("Girl")))
            return Wrestler(name, name.StartsWith("Left"), false);
        if (name == "Maps" || name == "IceMaps")
            return Enumerable.Range(1, 3).Select(i => Map(name.TrimEnd('s') + i)).ToArray();
        bool ui = !WorldObjects.Contains(name);
        if (field.FieldType == typeof(GameObject[]))
            return Enumerable.Range(0, name == "PLayingLogowalls" ? 2 : 5).Select(i => Add(name + "[" + i + "]", named[parent], ui)).ToArray();
        GameObject go = Add(name, named[parent], ui);
        // A component-typed field gets that component on the new object; any other type gets the
        // object itself.
        return typeof(Component).IsAssignableFrom(field.FieldType) ? go.AddComponent(field.FieldType) : go;
    }

    /// <summary>
    /// The first rule that matches wins. Anything unmatched goes under the Game panel, so it starts
    /// inactive.
    /// </summary>
    static string ObjectsParent(string name)
    {
        if (WorldObjects.Contains(name))
            return "Scene";
        if (name.StartsWith("Main_") || name == "NoAds" || name == "F" || name == "T" || name == "RateUsButton")
            return "Main";
        if (name.StartsWith("GameEnd_"))
            return "GameEndPanel";
        if (name.StartsWith("NewGame"))
            return "NewGame";
        if (name.EndsWith("OK") || name.EndsWith("Cancel"))
            return "Options";
        if (name.StartsWith("Settings_"))
            return "Settings";
        return name == "GDPR" ? "PrivacyTutorial" : "Game";
    }

    static string ApiObjectsParent(string name)
    {
        if (name.StartsWith("WeeklyLeaderboard_"))
            return "WeeklyLeaderboardUserMoreInfoPanel";
        if (name == "WeeklyLeaderboardItem")
            return "WeeklyLeaderboardContent";
        // The prefix before the first underscore names the parent, so Login_Name goes under Login.
        // A name without an underscore makes IndexOf give -1 and Substring throw.
        return name.StartsWith("WeeklyLeaderboard") ? "WeeklyLeaderboard" : name.Substring(0, name.IndexOf('_'));
    }

    // A wrestler: the parts the scripts look up by name, the head that scores when it touches the ground.
    static GameObject Wrestler(string name, bool left, bool logo, GameObject parent = null)
    {
        string side = left ? "Left" : "Right";
        // Only a wrestler without a parent is itself a prefab; the logo wrestlers belong to the
        // PlayingLogo prefab.
        var root = new GameObject(name) { isPrefab = parent == null };
        root.transform.parent = parent?.transform;
        root.transform.position = new Vector3(left ? -3 : 3, 0, 0);
        if (left)
            root.AddComponent<LeftPlayer>();
        else
            root.AddComponent<RightPlayer>();
        // Parts are added in the order Body, Leg, Boot, Arm, Head, and PlayingLogo takes the arm
        // and the head by child indexes 3 and 4.
        Part(root, side + "Body", new Vector3(left ? -3 : 3, 1, 0), typeof(Rigidbody2D));
        Part(root, side + "Leg", new Vector3(left ? -3 : 3, 0, 0), typeof(HingeJoint2D));
        Part(root, side + "Boot", new Vector3(left ? -3 : 3, -1, 0), typeof(HingeJoint2D), typeof(Boot)).GetComponent<Boot>().Logo = logo;
        // The arm gets two hinge joints, and the boot and head below carry the logo flag.
        Part(root, side + "Arm", new Vector3(left ? -2 : 2, 2, 0), typeof(Rigidbody2D), typeof(HingeJoint2D), typeof(HingeJoint2D));
        GameObject head = Part(root, side + "Head", new Vector3(left ? -3 : 3, 3, 0), typeof(Rigidbody2D), left ? typeof(LeftHead) : typeof(RightHead));
        if (left)
            head.GetComponent<LeftHead>().Logo = logo;
        else
            head.GetComponent<RightHead>().Logo = logo;
        return root;
    }

    static GameObject Part(GameObject root, string name, Vector3 position, params Type[] components)
    {
        var part = new GameObject(name, components);
        part.transform.parent = root.transform;
        part.transform.position = position;
        return part;
    }

    static GameObject PlayingLogo()
    {
        var logo = new GameObject("PlayingLogo") { isPrefab = true };
        var right = logo.AddComponent<PlayingLogoRight>();
        var left = logo.AddComponent<PlayingLogoLeft>();
        // Both wrestlers sit under the logo root beside PlayingLogoLeft and PlayingLogoRight. Each
        // of those scripts is pointed at its own side's parts.
        GameObject leftWrestler = Wrestler("LogoLeft", true, true, logo), rightWrestler = Wrestler("LogoRight", false, true, logo);
        left.PlayerScript = leftWrestler.GetComponent<LeftPlayer>();
        left.Arm = leftWrestler.transform.GetChild(3).gameObject;
        left.BotHead = leftWrestler.transform.GetChild(4);
        right.PlayerScript = rightWrestler.GetComponent<RightPlayer>();
        right.Arm = rightWrestler.transform.GetChild(3).gameObject;
        right.BotHead = rightWrestler.transform.GetChild(4);
        return logo;
    }

    static GameObject Map(string name)
    {
        var map = new GameObject(name) { isPrefab = true };
        // Each map holds one child tagged Ground.
        new GameObject("Ground") { tag = "Ground" }.transform.parent = map.transform;
        return map;
    }
}
