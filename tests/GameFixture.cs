using System;
using System.IO;
using System.Linq;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

// The game's world is static (as Unity's is), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game through the host, with its own save folder, as a player starts it.
public sealed class Game : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "tapracer-test-" + Guid.NewGuid().ToString("N"));
    public GameHost Host { get; private set; }

    public Game(bool skipTutorial = true)
    {
        Host = new GameHost(SaveDir);
        Host.Start();
        if (skipTutorial) Do("click SkipTutorial");
    }

    // Runs the player's lines and returns what they printed.
    public string Do(params string[] lines)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string line in lines) sb.Append(Host.Do(line));
        return sb.ToString();
    }

    public string Screen { get { return GameHost.Screen(); } }

    // The text of the visible label with that name (or path end), or null.
    public string Label(string name)
    {
        GameObject go = GameHost.Find(name, g => GameHost.LabelText(g) != null);
        return go == null ? null : GameHost.LabelText(go);
    }

    // Quits (progress saved) and starts the game again on the same save.
    public void Restart()
    {
        Host.Quit();
        Host = new GameHost(SaveDir);
        Host.Start();
    }

    public void Dispose()
    {
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }
}
