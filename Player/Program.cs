// The start: what Unity's player does for these scripts. It sets the Application paths, builds the
// first scene, then reads typed commands from standard input and runs frames between them.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The defaults are the Linux player, .quickapps in the user's home folder, and the TOP
            // scene.
            var platform = RuntimePlatform.LinuxPlayer;
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".quickapps");
            string scene = "TOP";
            for (int i = 0; i < args.Length; i++)
            {
                // Enum.Parse throws on an unknown platform name. Any argument that is not an
                // option names the scene, so the last such argument wins.
                if (args[i] == "--platform" && i + 1 < args.Length) platform = Enum.Parse<RuntimePlatform>(args[++i]);
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else scene = args[i];
            }
            // An unsupported platform exits with code 2 before anything is booted.
            if (platform != RuntimePlatform.LinuxPlayer && platform != RuntimePlatform.WindowsPlayer && platform != RuntimePlatform.IPhonePlayer)
            {
                Console.Error.WriteLine("platform " + platform + " is not supported here (LinuxPlayer, WindowsPlayer or IPhonePlayer)");
                return 2;
            }
            // The server base comes from that environment variable when it is set, otherwise from
            // the default here.
            Boot(platform, data, Environment.GetEnvironmentVariable("EXMENT_URL") ?? "http://127.0.0.1:5080", scene);
            Console.WriteLine(Commands.Help);
            string line;
            // The loop ends on a quit request from the app, at end of input, or on the word quit.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string printed = Commands.Run(line);
                // A newline is added only to non-empty output that lacks one, so silent commands
                // print nothing.
                Console.Write(printed.Length == 0 || printed.EndsWith("\n") ? printed : printed + "\n");
            }
            if (Engine.QuitRequested) Console.WriteLine("[Player] application quit");
            return 0;
        }

        /// <summary>Sets the platform and paths before any script is touched, then loads the first scene.</summary>
        public static void Boot(RuntimePlatform platform, string dataDir, string url, string scene)
        {
            Application.platform = platform;
            Application.streamingAssetsPath = Path.Combine(RepoRoot(), "StreamingAssets");
            Application.persistentDataPath = dataDir;
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(dataDir);
            Common.URL_BASE = url;
            // The engine is reset before the builder is set and the first scene loads, so the
            // builder is in place for LoadNow.
            Engine.Reset();
            Engine.SceneBuilder = Scenes.Build;
            Engine.LoadNow(scene, false);
            Engine.RunSeconds(Commands.SecondsAfterAction);
        }

        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "QuickApps.sln"))) dir = dir.Parent;
            return dir?.FullName ?? Directory.GetCurrentDirectory();
        }
    }
}
