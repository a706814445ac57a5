// Stand-in for the game's online server and for an IP-location web service
// (the game's real server can't be had here). In-memory data, one app per instance.
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public class User
{
    public int UserId { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string Mail { get; set; }
    public string Country { get; set; }
    public int WeeklyScore { get; set; }
    public int WeeklyMatch { get; set; }
}

public static class ServerApp
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory,
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(DefaultUrl);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);

        var app = builder.Build();
        var config = app.Configuration;
        var json = new JsonSerializerOptions { PropertyNamingPolicy = null };
        var adConfig = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "adconfig.json"));
        var promoPng = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "promo.png"));

        // All state belongs to this app instance.
        var gate = new object();
        var users = new List<User>();
        var tokens = new Dictionary<string, int>();

        IResult Text(string s) => Results.Text(s, "text/plain");
        IResult Json(object o) => Results.Json(o, json);
        bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        bool Taken(string name, string mail, int exceptId) => users.Any(u => u.UserId != exceptId &&
            (Same(u.UserName, name) || (!string.IsNullOrEmpty(mail) && Same(u.Mail, mail))));

        async Task<IFormCollection> Form(HttpRequest req) =>
            req.HasFormContentType ? await req.ReadFormAsync() : null;

        // Returns the user id of the bearer token, or null.
        int? TokenUser(HttpRequest req)
        {
            var parts = req.Headers.Authorization.ToString().Split(' ', 2, StringSplitOptions.TrimEntries);
            if (parts.Length != 2 || !Same(parts[0], "bearer")) return null;
            lock (gate) return tokens.TryGetValue(parts[1], out var id) ? id : null;
        }
        bool IsUser(HttpRequest req, int id) => TokenUser(req) == id;

        app.MapGet("/api/ads/1", (HttpRequest req) =>
        {
            var node = JsonNode.Parse(adConfig, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
            foreach (var game in node["AndroidGames"]?.AsArray() ?? new JsonArray())
                game["Img"] = $"http://{req.Host}/promo.png";
            return Results.Text(node.ToJsonString(), "application/json");
        });

        app.MapGet("/promo.png", () => Results.Bytes(promoPng, "image/png"));

        app.MapPost("/Api/UserRegister", async (HttpRequest req) =>
        {
            var f = await Form(req);
            if (f == null || string.IsNullOrEmpty(f["UserName"]) || string.IsNullOrEmpty(f["Password"]))
                return Results.BadRequest();
            lock (gate)
            {
                if (Taken(f["UserName"], f["Mail"], 0)) return Text("false");
                users.Add(new User
                {
                    UserId = users.Count + 1, UserName = f["UserName"], Password = f["Password"],
                    Mail = f["Mail"].ToString(), Country = f["Country"].ToString(),
                });
            }
            return Text("true");
        });

        app.MapPost("/Api/OAuth", async (HttpRequest req) =>
        {
            var f = await Form(req);
            if (f == null || f["grant_type"] != "password")
                return Results.BadRequest();
            lock (gate)
            {
                var user = users.FirstOrDefault(u => Same(u.UserName, f["username"]) && u.Password == f["password"]);
                if (user == null)
                    return Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                tokens[token] = user.UserId;
                return Json(new { access_token = token, token_type = "bearer", expires_in = 86400 });
            }
        });

        app.MapGet("/api/User/UpdateToken", (HttpRequest req) =>
            TokenUser(req) is int id ? Text(id.ToString()) : Results.Unauthorized());

        app.MapGet("/Api/User/{id:int}", (HttpRequest req, int id) =>
        {
            if (!IsUser(req, id)) return Results.Unauthorized();
            lock (gate)
            {
                var u = users.First(x => x.UserId == id);
                return Json(new { u.UserId, u.UserName, Password = "", u.Mail, u.Country, u.WeeklyScore, u.WeeklyMatch });
            }
        });

        app.MapPost("/Api/User/update/{id:int}", async (HttpRequest req, int id) =>
        {
            if (!IsUser(req, id)) return Results.Unauthorized();
            var f = await Form(req);
            if (f == null || string.IsNullOrEmpty(f["UserName"])) return Results.BadRequest();
            lock (gate)
            {
                if (Taken(f["UserName"], f["Mail"], id)) return Json(new[] { false });
                var u = users.First(x => x.UserId == id);
                u.UserName = f["UserName"];
                if (!string.IsNullOrEmpty(f["Password"])) u.Password = f["Password"];
                u.Mail = f["Mail"].ToString();
                u.Country = f["Country"].ToString();
            }
            return Json(new[] { true });
        });

        // Sets WeeklyScore or WeeklyMatch from the form field of the same name.
        async Task<IResult> SetWeekly(HttpRequest req, int id, string field, Action<User, int> set)
        {
            if (!IsUser(req, id)) return Results.Unauthorized();
            var f = await Form(req);
            if (f == null || !int.TryParse(f[field], out var value)) return Results.BadRequest();
            lock (gate) set(users.First(x => x.UserId == id), value);
            return Text("true");
        }
        app.MapPost("/Api/UserInfo/WeeklyScore/{id:int}", (HttpRequest req, int id) =>
            SetWeekly(req, id, "WeeklyScore", (u, v) => u.WeeklyScore = v));
        app.MapPost("/Api/UserInfo/WeeklyMatch/{id:int}", (HttpRequest req, int id) =>
            SetWeekly(req, id, "WeeklyMatch", (u, v) => u.WeeklyMatch = v));

        app.MapGet("/Api/LeaderBoard/top50/weekly", (HttpRequest req) =>
        {
            if (TokenUser(req) == null) return Results.Unauthorized();
            lock (gate)
                return Json(users.OrderByDescending(u => u.WeeklyScore).ThenBy(u => u.UserId).Take(50)
                    .Select(u => new { u.UserId, u.UserName, u.Country, u.WeeklyScore, u.WeeklyMatch }).ToList());
        });

        app.MapGet("/Api/Date", () => Text(DateTime.Now.ToString("yyyy-MM-dd")));

        // IP-location answer; values come from settings (command line, environment) with defaults.
        app.MapGet("/json/{**rest}", (HttpContext ctx) =>
        {
            var ip = ctx.Connection.RemoteIpAddress ?? IPAddress.Loopback;
            if (ip.IsIPv4MappedToIPv6) ip = ip.MapToIPv4();
            // Only the caller's address is real here: city, region, country, country code and
            // timezone come from the settings or their fixed defaults, where an IP-location
            // service would look them up from the address.
            return Json(new Dictionary<string, string>
            {
                ["as"] = "AS0 Local network",
                ["city"] = config["City"] ?? "Berlin",
                ["country"] = config["Country"] ?? "Germany",
                ["countryCode"] = config["CountryCode"] ?? "DE",
                ["isp"] = "Local",
                ["query"] = ip.ToString(),
                ["regionName"] = config["Region"] ?? "Berlin",
                ["timezone"] = config["Timezone"] ?? "Europe/Berlin",
            });
        });

        return app;
    }
}
