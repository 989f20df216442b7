using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

// The game's world is static (as Unity's is), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game through the host, with its own save folder, as a player starts it. After Restart() the game
// runs on in a new process on the same save (a second start), driven through its typed lines.
public sealed class Game : IDisposable
{
    public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "tapracer-test-" + Guid.NewGuid().ToString("N"));
    public GameHost Host { get; private set; }
    Process second;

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
        foreach (string line in lines) sb.Append(second == null ? Host.Do(line) : Send(line));
        return sb.ToString();
    }

    public string Screen { get { return second == null ? GameHost.Screen() : Send("screen"); } }

    // The text of the visible label with that name (or path end), or null.
    public string Label(string name)
    {
        if (second != null)
        {
            string line = Screen.Split('\n').FirstOrDefault(l => l.StartsWith(name + ": ") || l.Contains("/" + name + ": "));
            return line == null ? null : line.Substring(line.IndexOf(name + ": ", StringComparison.Ordinal) + name.Length + 2).TrimEnd('\r');
        }
        GameObject go = GameHost.Find(name, g => GameHost.LabelText(g) != null);
        return go == null ? null : GameHost.LabelText(go);
    }

    // Quits (progress saved) and starts the game again on the same save, in a new process, with the start's options
    // put before --save.
    public void Restart(string options = "")
    {
        Host.Quit();
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "exec \"" + typeof(GameHost).Assembly.Location + "\" " + options + " --save \"" + SaveDir + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        second = Process.Start(start);
        second.ErrorDataReceived += (s, e) => { };
        second.BeginErrorReadLine();
        Read();
    }

    // One line to the second start; its answer ends with the help line the host prints for an unknown line.
    string Send(string line)
    {
        second.StandardInput.WriteLine(line);
        second.StandardInput.WriteLine("?");
        return Read();
    }

    string Read()
    {
        StringBuilder sb = new StringBuilder();
        string line;
        while ((line = second.StandardOutput.ReadLine()) != null && line != GameHost.Help) sb.AppendLine(line);
        return sb.ToString();
    }

    public void Dispose()
    {
        if (second != null)
        {
            second.StandardInput.WriteLine("quit");
            second.WaitForExit(20000);
        }
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }
}
