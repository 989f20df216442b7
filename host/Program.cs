// The start: `dotnet run --project host [-- --save <folder>] [--new] [--device <id>]`. Reads the player's actions
// from standard input, one per line (see GameHost.Help), and prints what they show. --device starts the game as
// another device (its id, as the sign-in and the server see it).
using System;
using System.IO;

namespace Host
{
    static class Program
    {
        static int Main(string[] args)
        {
            string save = Path.Combine(AppContext.BaseDirectory, "save");
            string device = null;
            bool fresh = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
                else if (args[i] == "--new") fresh = true;
                else if (args[i] == "--device" && i + 1 < args.Length) device = args[++i];
            }
            if (fresh && Directory.Exists(save)) Directory.Delete(save, true);
            GameHost game = new GameHost(save);
            if (device != null) UnityEngine.EngineHost.DeviceId = device;
            game.Start();
            Console.WriteLine(GameHost.Help);
            string line;
            while (!game.HasQuit && (line = Console.ReadLine()) != null)
            {
                string output = game.Do(line);
                if (output.Length > 0) Console.Write(output.EndsWith("\n") ? output : output + "\n");
            }
            game.Quit();
            return 0;
        }
    }
}
