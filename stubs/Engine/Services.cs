// Stand-in for the game engine's services: saved preferences (a file), web requests over HTTP,
// the application, logging, the screen, the inspector attributes and the device's Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        /// <summary>Host side: the file the preferences are kept in.</summary>
        public static string FilePath = "player.prefs";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                            values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
                }
                return values;
            }
        }

        /// <summary>Host side: forgets what is in memory, so the next read comes from the file.</summary>
        public static void Reload() => values = null;

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void DeleteAll() => Values.Clear();
        /// <summary>
        /// Only this call writes the file, whereas the engine also writes its preferences to disk
        /// when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
    }

    /// <summary>A web request, done at once (synchronously) over HTTP.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] body = new byte[0];

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(body);

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    request.Content?.Headers.Remove("Content-Type");
                    request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                else
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            try
            {
                using HttpResponseMessage response = client.Send(request);
                using var stream = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(stream);
                body = stream.ToArray();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (HttpRequestException e)
            {
                error = e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound
                    ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
            catch (TaskCanceledException)
            {
                error = "Request timeout";
            }
            catch (Exception e) when (e is InvalidOperationException || e is NotSupportedException)
            {
                error = e.Message;
            }
            isDone = true;
        }

        public Texture2D texture
        {
            get
            {
                // Only the size is set and no pixels are decoded, so any body that is not a PNG
                // leaves the texture at 8 by 8, while the engine decodes PNG and JPEG data into
                // pixels.
                var t = new Texture2D(8, 8);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        // The size comes from the PNG header (the width and height at bytes 16 to 23).
        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (body.Length >= 24 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G')
            {
                tex.width = (body[16] << 24) | (body[17] << 16) | (body[18] << 8) | body[19];
                tex.height = (body[20] << 24) | (body[21] << 16) | (body[22] << 8) | body[23];
            }
        }

        public void Dispose() => body = new byte[0];
    }

    public enum TextureFormat { DXT1 }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect, name = "Sprite " + rect.width + "x" + rect.height };
    }

    public static class Application
    {
        public static string version => Host.GameVersion;
        /// <summary>
        /// Prints the address instead of opening it in a browser as the engine does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that any script can assign, while the engine's Screen.width and
        /// Screen.height are read-only and report the real display; sleepTimeout is only stored and
        /// changes no device setting.
        /// </summary>
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>The device's Java bridge: records the calls made on an object and prints startActivity.</summary>
    public class AndroidJavaObject
    {
        readonly string description;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            description = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            // No Java method runs: the call is only recorded and the object itself is returned
            // cast to T, which throws for T such as string or int, where the engine would return
            // the Java method's result.
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            // Prints the call instead of running the Java method as the engine does.
            Console.WriteLine(this + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = description + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(description + "." + methodName, args);

        public override string ToString() => calls.Count == 0 ? description : description + " { " + string.Join("; ", calls) + " }";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
