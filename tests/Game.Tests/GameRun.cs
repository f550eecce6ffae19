using System;
using System.IO;
using System.Text;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One run of the game as the start builds it, against the server stand-in on this machine: a fresh data
    /// folder and server store per test (Restart keeps both, as a second start does), driven by the host loop's
    /// commands. The game reads GAME_SERVER_URI once per process, so every run uses the same port.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        static readonly int Port = GameServer.Server.Get_FreePort();
        static readonly string Root = FindRoot();

        public readonly string DataDir = Temp("data");
        public readonly string StoreDir = Temp("store");
        public GameServer.Server Server { get; private set; }
        public StringBuilder ServerLog { get; } = new StringBuilder();

        public GameRun(bool offline = false, string minClient = null, params string[] blocked)
        {
            StartServer(minClient, blocked);
            Start(offline);
        }

        public void StartServer(string minClient = null, params string[] blocked)
        {
            Server?.Stop();
            Server = new GameServer.Server(Port, Path.Combine(Root, "data", "GameTable.json"), StoreDir, minClient, blocked);
            Server.Output = new StringWriter(ServerLog);
            Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URI", Server.RequestUri);
        }

        /// <summary>A new start of the game on the same data folder (after quit, or as if the app was killed).</summary>
        public void Start(bool offline = false)
        {
            Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", DataDir);
            Environment.SetEnvironmentVariable("STANDIN_OFFLINE", offline ? "1" : null);
            Environment.SetEnvironmentVariable("STANDIN_RESOURCES_DIR", Path.Combine(Root, "Resources"));
            StandIn.Host.Reset();
            StartScene.Build();
        }

        /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            var output = new StringBuilder();
            foreach (string line in commands)
                output.Append(StandIn.Host.Command(line));
            return output.ToString();
        }

        /// <summary>From the intro to the main screen: the logo, the title, the tap on it.</summary>
        public string ToMainScreen() => Do("wait 8", "tap Btn_Title", "wait 2", "screen");

        public void Dispose()
        {
            StandIn.Host.Reset();
            Server?.Stop();
            foreach (string dir in new[] { DataDir, StoreDir })
                try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        static string Temp(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", name + "-" + Guid.NewGuid().ToString("N"))).FullName;

        static string FindRoot()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    return dir.FullName;
            throw new DirectoryNotFoundException("Game.sln");
        }
    }
}
