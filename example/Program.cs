// The engine host's part: settings from the environment, the scene, the frames, and one typed
// command a line from standard input in place of taps, keys and ground contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using TMPro;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Each variable may be unset; Configure ignores null or empty values, so whatever
        // ApiEndPoints and PlayerPrefs start with is kept.
        Configure(Environment.GetEnvironmentVariable("API_HOST"), Environment.GetEnvironmentVariable("IP_LOCATION"),
            Environment.GetEnvironmentVariable("PLAYER_PREFS"));
        // Build also loads the scene, so Awake and OnEnable have run; the first Step then runs
        // every Start before any command is read.
        Scene.Build();
        Host.Step();
        string line;
        // The loop ends when a script asks to quit, when input ends (ReadLine gives null) or when
        // Command returns false. All the work is in the condition, so the body is empty.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Command(line))
        {
        }
    }

    public static void Configure(string apiHost, string ipLocation, string prefsFile)
    {
        if (!string.IsNullOrEmpty(apiHost))
            ApiEndPoints.host = apiHost.EndsWith("/") ? apiHost : apiHost + "/";
        if (!string.IsNullOrEmpty(ipLocation))
            ApiEndPoints.IpLocation = ipLocation;
        if (!string.IsNullOrEmpty(prefsFile))
            PlayerPrefs.FilePath = prefsFile;
    }

    /// <summary>Runs one command; false when the program is to end.</summary>
    public static bool Command(string line)
    {
        // This gives at most three words: the command, one argument, and the rest of the line kept
        // whole. So "type Name John Smith" gives arg "Name" and rest "John Smith". A blank line
        // gives no words and is skipped below.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
        // click, type, hit and item only build an action here. It runs inside the frame stepped at
        // the end, after every Update, where Host catches and logs its exceptions. press and
        // release leave it null and step a plain frame.
        Action inputEvent = null;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                return true;
            case "click":
                inputEvent = () => Click(arg, rest);
                break;
            case "type":
                // The field is looked up as given, then with "InputField" added, so "type Foo bar"
                // tries Foo and then FooInputField. When neither exists, the action fails inside
                // the frame and the error is logged.
                FieldInfo field = typeof(NewApiObjects).GetField(arg) ?? typeof(NewApiObjects).GetField(arg + "InputField");
                inputEvent = () => ((TMP_InputField)field.GetValue(NewApiObjects.Instance)).text = rest;
                break;
            case "press":
                // The key is queued now, and the frame stepped below moves it into the down set,
                // so GetKeyDown is true in that frame's Update. An unknown key name makes
                // Enum.Parse throw here, outside any frame.
                Input.PressKey(Enum.Parse<KeyCode>(arg));
                break;
            case "release":
                Input.ReleaseKey(Enum.Parse<KeyCode>(arg));
                break;
            case "hit":
                inputEvent = () => Hit(arg);
                break;
            case "item":
                // The number is one-based: "item 1" opens the first WeeklyLeaderboardItem under
                // the leaderboard content.
                inputEvent = () => NewApiObjects.Instance.WeeklyLeaderboardContent.GetComponentsInChildren<WeeklyLeaderboardItem>()[int.Parse(arg) - 1].ShowInfo();
                break;
            case "wait":
                // Invariant culture keeps the decimal point a dot in any locale. With 0.02-second
                // frames, "wait 1" runs about 50 frames and stops early on a quit request.
                Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return !Host.QuitRequested;
            case "show":
                Show();
                return true;
            case "quit":
                return false;
            default:
                // An unknown command is reported and the program goes on.
                Console.WriteLine("unknown command: " + words[0]);
                return true;
        }
        // Each input command runs exactly one frame, and a quit request raised in it ends the loop
        // in Main.
        Host.Step(inputEvent);
        return !Host.QuitRequested;
    }

    // The object touches the ground (the first active object tagged "Ground").
    static void Hit(string name)
    {
        GameObject target = GameObject.Find(name);
        GameObject ground = Host.SceneObjects.FirstOrDefault(go => go.tag == "Ground" && go.activeInHierarchy);
        if (target == null)
            Console.WriteLine("no active object " + name);
        else
            target.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
    }

    // A button: UIController's public method, with its one argument where it takes one.
    static void Click(string method, string arg)
    {
        // GetMethod finds only public methods, and the name must match exactly, case included.
        MethodInfo m = typeof(UIController).GetMethod(method);
        if (m == null)
        {
            Console.WriteLine("no button " + method);
            return;
        }
        ParameterInfo[] parameters = m.GetParameters();
        // Every parameter gets the same argument text: an enum by member name, anything else
        // through Convert with invariant culture, so an int parameter given "3" gets 3. A method
        // without parameters gets an empty array, and the argument is ignored.
        object[] args = parameters.Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg)
            : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try
        {
            m.Invoke(UIController.Instance, args);
        }
        catch (TargetInvocationException e)
        {
            // Invoke wraps the script's exception; this rethrows the inner one with its own stack
            // trace, so the frame's handler logs the real error rather than the wrapper.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    static void Show()
    {
        // GetComponentsInChildren lists the panel's own Transform first, which Skip(1) drops.
        // Panels that Find does not return are left out.
        foreach (string panel in Scene.Panels.Where(p => GameObject.Find(p) != null))
            Console.WriteLine(panel + ": " + string.Join(", ", GameObject.Find(panel).GetComponentsInChildren<Transform>().Skip(1).Select(Describe)));
        string[] managers = { "Managers", "Main Camera", "Sounds" };
        // The world line lists the root's direct children other than panels, Managers, Main Camera
        // and Sounds. It then adds active top-level objects apart from the root.
        var world = Scene.Root.GetComponentsInChildren<Transform>().Where(t => t.parent == Scene.Root.transform && !Scene.Panels.Contains(t.name) && !managers.Contains(t.name))
            .Concat(Host.SceneObjects.Where(go => go.transform.parent == null && go != Scene.Root && go.activeInHierarchy).Select(go => go.transform));
        Console.WriteLine("world: " + string.Join(", ", world.Select(Describe)));
        foreach (GameObject go in Host.SceneObjects.Where(go => go.activeInHierarchy))
        {
            // When BodyRb is null, ?. makes the velocity print as empty text.
            if (go.GetComponent<LeftPlayer>() is LeftPlayer left)
                Console.WriteLine(go.name + ": Press " + left.Press + ", body velocity " + left.BodyRb?.velocity);
            if (go.GetComponent<RightPlayer>() is RightPlayer right)
                Console.WriteLine(go.name + ": Press " + right.Press + ", body velocity " + right.BodyRb?.velocity);
        }
        Camera camera = Camera.main;
        // Sounds holds several sources, but GetComponent gives one, so the music state is that
        // source's alone.
        Console.WriteLine("camera: position " + camera.transform.position + ", field of view " + camera.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture)
            + ", background " + camera.backgroundColor + "; music " + (GameObject.Find("Sounds").GetComponent<AudioSource>().isPlaying ? "playing" : "stopped"));
    }

    // Its name, its angle where it is turned and its x where it is not at 0, with what it shows: text (and its colour
    // where it is not white), input, image, a disabled button.
    static string Describe(Transform t)
    {
        var text = t.GetComponent<TextMeshProUGUI>();
        var input = t.GetComponent<TMP_InputField>();
        var image = t.GetComponent<UnityEngine.UI.Image>();
        var button = t.GetComponent<UnityEngine.UI.Button>();
        // Both are world values: the z Euler angle in degrees, from 0 up to 360, and the x
        // position.
        float angle = t.rotation.eulerAngles.z, x = t.position.x;
        // A turned, shifted text prints like Title angle 90 x 1.5="Hi". Colours are compared by
        // their printed form, and an input field's text shows in brackets.
        return t.name + (angle != 0 ? " angle " + angle.ToString("0.#", CultureInfo.InvariantCulture) : "")
            + (x != 0 ? " x " + x.ToString("0.##", CultureInfo.InvariantCulture) : "") + (text != null && text.text != "" ? "=\"" + text.text + "\"" : "") + (input != null && input.text != "" ? "=[" + input.text + "]" : "")
            + (text != null && text.color.ToString() != Color.white.ToString() ? " " + text.color : "")
            + (image?.sprite != null ? " [" + image.sprite.name + "]" : "") + (button != null && !button.enabled ? " (disabled)" : "");
    }
}
