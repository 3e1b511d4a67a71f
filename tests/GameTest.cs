using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh, with its own UNITY_DATA folder, and keeps what the game logged.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "unity-data-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_DATA", dataDir);
        Engine.Reset();
        Application.logMessageReceived += Keep;
    }

    private void Keep(string text, string trace, LogType type)
    {
        Logs.Add(type == LogType.Exception ? "Exception: " + text : text);
    }

    /// <summary>Runs host commands, one a line, as typed at the player.</summary>
    protected void Play(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c);
    }

    /// <summary>Other players' rows ("P1", "P2", ...) on a mode's board, written into the rank server's file.</summary>
    protected static void OtherPlayers(string mode, params int[] scores)
    {
        string file = Path.Combine(Application.persistentDataPath, "lysdk_server.json");
        JsonNode server = JsonNode.Parse(File.Exists(file) ? File.ReadAllText(file) : "{\"modes\":{}}");
        server["modes"][mode] ??= new JsonObject { ["scores"] = new JsonArray() };
        JsonArray rows = server["modes"][mode]["scores"].AsArray();
        for (int i = 0; i < scores.Length; i++)
            rows.Add(new JsonObject { ["score"] = scores[i], ["time"] = DateTime.Now, ["userName"] = "P" + (i + 1), ["headImgUrl"] = "0" });
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, server.ToJsonString());
    }

    protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    public void Dispose()
    {
        Application.logMessageReceived -= Keep;
        Engine.Reset();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }
}
