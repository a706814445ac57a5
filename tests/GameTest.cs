// Test helper: starts the game as the example does (its scene, its commands, its settings), keeps
// what the game prints, and starts the server stand-in in this process on a free local port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Microsoft.AspNetCore.Builder;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    const string Offline = "http://127.0.0.1:1/";
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly StringWriter output = new StringWriter();
    WebApplication server;
    string host = Offline;

    protected GameTest() => Console.SetOut(output);

    /// <summary>Everything printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected string StartServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        host = "http://127.0.0.1:" + port + "/";
        server = ServerApp.Build(new[] { "--urls", host.TrimEnd('/'), "--CountryCode=US" });
        server.StartAsync().Wait();
        return host;
    }

    protected void StopServer()
    {
        server.StopAsync().Wait();
        server = null;
        host = Offline;
    }

    /// <summary>Starts the program anew; the saved preferences stay.</summary>
    protected void Start(float seconds = 1, string ipLocation = "json/")
    {
        Host.Reset();
        DataIO.DelAll();
        PlayerPrefs.Reload();
        Program.Configure(host, host + ipLocation, prefs);
        Scene.Build();
        Host.Step();
        Host.Run(seconds);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    /// <summary>That many rounds, each ended by the head touching the ground, and the wait for the next.</summary>
    protected void Rounds(string head, int count)
    {
        for (int i = 0; i < count; i++)
            Do("hit " + head, "wait 7");
    }

    /// <summary>A one-player or challenge game from its start to five points for the player whose head is hit.</summary>
    protected void PlayToFive(string head)
    {
        Do("click Game_RightButtonPress", "wait 7");
        Rounds(head, 5);
        Do("wait 6");
    }

    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected static string Text(GameObject go) => go.GetComponent<TextMeshProUGUI>().text;
    protected static T Field<T>(string name) => (T)typeof(Objects).GetField(name).GetValue(Objects.Instance);

    public void Dispose()
    {
        Host.Reset();
        Console.SetOut(console);
        server?.StopAsync().Wait();
        File.Delete(prefs);
    }
}
