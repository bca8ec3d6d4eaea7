using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ExmentStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickApps.Tests
{
    /// <summary>
    /// Starts the Player's scenes as its start does, with the sign-in stand-in in this process on a
    /// free port and a fresh data folder; commands are typed as a user types them.
    /// </summary>
    public class Harness : IDisposable
    {
        private static ExmentServer server;
        private readonly StringWriter console = new StringWriter();
        private readonly TextWriter stdout = Console.Out;
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "quickapps-test-" + Guid.NewGuid().ToString("N"));

        public static string ServerUrl
        {
            get
            {
                if (server == null)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    server = new ExmentServer(port);
                    server.Start();
                }
                return server.Url;
            }
        }

        private readonly RuntimePlatform platform;
        private readonly string url;

        public Harness(string scene = "TOP", RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string url = null)
        {
            Console.SetOut(console);
            this.platform = platform;
            this.url = url ?? ServerUrl;
            Restart(scene);
        }

        /// <summary>Starts the Player again on the same data folder, as a user starting the app again.</summary>
        public void Restart(string scene = "TOP") => Player.Program.Boot(platform, DataDir, url, scene);

        /// <summary>
        /// Runs a command; returns what the scripts printed meanwhile. The Player's refusal ("no active …",
        /// "… is not interactable", "error: …") fails the test unless the test means it (refused).
        /// </summary>
        public string Do(string command, bool refused = false)
        {
            string result = Player.Commands.Run(command);
            Assert.True(refused == (result != ""), command + ": " + (result == "" ? "not refused" : result));
            return Printed() + result;
        }

        public string Show() => Player.Commands.Show();

        /// <summary>What was printed (speech, addresses, Player notes) since the last call.</summary>
        public string Printed()
        {
            string s = console.ToString();
            console.GetStringBuilder().Clear();
            return s;
        }

        public void Dispose()
        {
            Engine.Reset();
            Console.SetOut(stdout);
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
