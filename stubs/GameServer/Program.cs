// The stand-in for the game's server: the console program. It serves the table file and keeps the
// users in the store folder until it is killed, interrupted or reads "quit".
namespace GameServer
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public static class Program
    {
        private const string Usage =
            "usage: GameServer [--port 8080] [--table data/GameTable.json] [--store server-store]\n" +
            "                  [--min-client <ClientVersion>] [--block <account key>]...";

        public static int Main(string[] Args)
        {
            int Port = 8080;
            string TableFile = "data/GameTable.json";
            string StoreFolder = "server-store";
            string MinClient = null;
            List<string> Blocked = new List<string>();

            for (int i = 0; i < Args.Length; i++)
            {
                string Value = i + 1 < Args.Length ? Args[i + 1] : null;

                switch (Args[i])
                {
                    case "--port":
                        if (!int.TryParse(Value, out Port) || Port < 0 || 65535 < Port) return Fail("bad --port");
                        break;
                    case "--table": if (Value == null) return Fail("--table needs a file"); TableFile = Value; break;
                    case "--store": if (Value == null) return Fail("--store needs a folder"); StoreFolder = Value; break;
                    case "--min-client": if (Value == null) return Fail("--min-client needs a version"); MinClient = Value; break;
                    case "--block": if (Value == null) return Fail("--block needs an account key"); Blocked.Add(Value); break;
                    case "--help": case "-h": Console.WriteLine(Usage); return 0;
                    default: return Fail("unknown argument " + Args[i]);
                }
                ++i;
            }

            Server _Server = new Server(Port, TableFile, StoreFolder, MinClient, Blocked);
            _Server.Start();

            Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + _Server.Port + "/Request.aspx");
            Console.WriteLine("table " + System.IO.Path.GetFullPath(TableFile) + ", store " + System.IO.Path.GetFullPath(StoreFolder));
            Console.WriteLine("client setting: GAME_SERVER_URI=" + _Server.RequestUri);

            ManualResetEvent Quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; Quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Quit.Set();

            // "quit" on standard input stops it; a closed input (a background run) does not.
            Thread InputThread = new Thread(() =>
            {
                string Line;
                while ((Line = Console.In.ReadLine()) != null)
                {
                    if (Line.Trim() == "quit") { Quit.Set(); return; }
                }
            }) { IsBackground = true };
            InputThread.Start();

            Quit.WaitOne();
            _Server.Stop();
            return 0;
        }

        private static int Fail(string Message)
        {
            Console.Error.WriteLine(Message);
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }
}
