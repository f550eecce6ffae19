// The stand-in for the game's server: answers /Request.aspx?command=<CMD> over HTTP on 127.0.0.1
// with the client's own packet classes, Packer framing and AES256, from the table file and the
// per-user store. Every reply is computed from the request and the stored data.
namespace GameServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    using DataKit;
    using Newtonsoft.Json;
    using PM_Data;
    using SR_Packet;

    public class Server
    {
        #region Field
        /// <summary>
        /// Purchase verification answers unpaid unless this is set. Only a test's own call sets it;
        /// no argument of the program does.
        /// </summary>
        public static bool PurchasePaid { get; set; }

        /// <summary>
        /// The same Mask and Key that DataManager gives its AES256.
        /// </summary>
        private const string AES_Mask = "REPLACE_WITH_32_CHARACTER_MASK!!";
        private const string AES_Key = "Key_Planet";

        private readonly string TableFile;
        private readonly string MinClientVersion;
        private readonly HashSet<string> BlockedAccounts;
        private readonly UserStore Store;
        private readonly object StoreLock = new object();
        private readonly AES256 _aes256;

        private HttpListener Listener;
        private Thread ListenThread;

        private Ack_GameTable Table;
        private Ack_Notify Notify;
        #endregion

        #region Property
        public int Port { get; private set; }

        /// <summary>
        /// What the client's GAME_SERVER_URI is set to.
        /// </summary>
        public string RequestUri { get { return "http://127.0.0.1:" + Port + "/Request.aspx?command="; } }

        /// <summary>
        /// Where the S_Log_Client lines go; standard output unless a test takes them.
        /// </summary>
        public TextWriter Output { get; set; }
        #endregion

        /// <param name="Port">0 picks a free port.</param>
        /// <param name="MinClientVersion">Clients below it get -2 and the new-client URL; null or empty
        /// turns the check off.</param>
        /// <param name="BlockedAccounts">Account keys that log in blocked.</param>
        public Server(int Port, string TableFile, string StoreFolder, string MinClientVersion = null, IEnumerable<string> BlockedAccounts = null)
        {
            this.Port = Port > 0 ? Port : Get_FreePort();
            this.TableFile = Path.GetFullPath(TableFile);
            this.MinClientVersion = MinClientVersion;
            this.BlockedAccounts = new HashSet<string>(BlockedAccounts ?? new string[0], StringComparer.Ordinal);
            this.Output = Console.Out;

            _aes256 = new AES256();
            _aes256.Mask = AES_Mask;
            _aes256.Key = AES_Key;

            Load_Table();

            Store = new UserStore(StoreFolder);
        }

        #region Start / Stop
        public void Start()
        {
            // Both names of the loopback address, since the listener matches the Host header.
            Listener = new HttpListener();
            Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Listener.Prefixes.Add("http://localhost:" + Port + "/");
            Listener.Start();

            ListenThread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            ListenThread.Start();
        }

        public void Stop()
        {
            HttpListener _Listener = Listener;
            Listener = null;
            if (_Listener == null) return;

            _Listener.Close();
            if (ListenThread != null && ListenThread != Thread.CurrentThread)
                ListenThread.Join(5000);
            ListenThread = null;
        }

        public static int Get_FreePort()
        {
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int FreePort = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            return FreePort;
        }

        /// <summary>
        /// One request at a time, so the store needs no more than the one lock.
        /// </summary>
        private void Listen()
        {
            HttpListener _Listener = Listener;

            while (_Listener != null && _Listener.IsListening)
            {
                HttpListenerContext Context;
                try { Context = _Listener.GetContext(); }
                catch (Exception) { break; }

                try { Answer(Context); }
                catch (Exception e) { Write_Line("[server] " + e.GetType().Name + ": " + e.Message); }
            }
        }

        /// <summary>
        /// Always 200: the client turns any other status into a failure that it logs, and the log
        /// request would fail the same way, endlessly.
        /// </summary>
        private void Answer(HttpListenerContext Context)
        {
            byte[] Body;
            using (MemoryStream Stream = new MemoryStream())
            {
                Context.Request.InputStream.CopyTo(Stream);
                Body = Stream.ToArray();
            }

            byte[] Reply;
            try { Reply = Get_Reply(Context.Request.QueryString["command"], Body); }
            catch (Exception e)
            {
                Write_Line("[server] " + e.GetType().Name + ": " + e.Message);
                Reply = Packer.Packing(new Packet_Header() { Result = -1 });
            }

            Context.Response.StatusCode = 200;
            Context.Response.ContentType = "application/octet-stream";
            Context.Response.ContentLength64 = Reply.Length;
            Context.Response.OutputStream.Write(Reply, 0, Reply.Length);
            Context.Response.OutputStream.Close();
        }

        /// <summary>
        /// The reply bytes for one command and its request body.
        /// </summary>
        public byte[] Get_Reply(string Command, byte[] Body)
        {
            switch (Command)
            {
                case "G_GameVersion": return Packer.Packing(GameVersion(Read<Packet_Header>(Body)));
                case "G_GameTable": return GameTable();
                case "G_Notify": return Packer.Packing(GameNotify());
                case "S_Account_Login": return Packer.Packing(Login(Read<Req_Login>(Body)));
                case "G_UserState": return Packer.Packing(UserState(Read<Req_UserWork>(Body)));
                case "G_GameData": return Packer.Packing(GameData(Read<Req_UserWork>(Body)));
                case "S_GameData_Save": return Packer.Packing(GameDataSave(Read<Req_GameSave>(Body)));
                // A parsed load reply makes the client delete every file it lacks, so a failed load
                // answers JSON null, which the client reads as no reply (-1) and leaves the files alone.
                case "G_GameData_Load": return Packer.Packing(GameDataLoad(Read<Req_GameLoad>(Body)));
                case "S_PurchaseInvestigation": return Packer.Packing(PurchaseInvestigation(Read<Req_Purchase>(Body)));
                case "S_Log_Client": return Packer.Packing(LogClient(Body));
            }

            Write_Line("[server] unknown command: " + Command);
            return Packer.Packing(new Packet_Header() { Result = -1 });
        }
        #endregion

        #region Table
        /// <summary>
        /// The notices are the file's NotifyInfo, read as an Ack_Notify from the same JSON.
        /// </summary>
        private void Load_Table()
        {
            string Json = File.ReadAllText(TableFile);
            Ack_GameTable _Table = JsonConvert.DeserializeObject<Ack_GameTable>(Json);
            if (_Table == null || _Table.ConfigInfo == null)
                throw new InvalidDataException(TableFile + " holds no ConfigInfo");

            Table = _Table;
            Notify = JsonConvert.DeserializeObject<Ack_Notify>(Json);
        }

        private Ack_Version GameVersion(Packet_Header Req)
        {
            if (Req == null) return new Ack_Version() { Result = -1 };

            if (!string.IsNullOrEmpty(MinClientVersion) && Compare_Version(Req.ClientVersion, MinClientVersion) < 0)
                return new Ack_Version() { Result = -2, Url_Client = Get_ClientUrl(Req.Platform) };

            return new Ack_Version() { Result = Req.GameVersion == Table.ConfigInfo.GameVersion ? 1 : -1 };
        }

        /// <summary>
        /// The JSON of the table, AES256 inside the Packer framing, as DataManager.TableResult reads it.
        /// </summary>
        private byte[] GameTable()
        {
            Table.Result = 1;
            return Packer.Packing_Convert(_aes256.AESEncrypt256, Table);
        }

        /// <summary>
        /// Result 1 only when there is a notice, since 1 opens the notice popup.
        /// </summary>
        private Ack_Notify GameNotify()
        {
            List<Packet_Text> Notices = Notify == null ? null : Notify.NotifyInfo;
            bool IsNotice = Notices != null && Notices.Count > 0;

            return new Ack_Notify() { Result = IsNotice ? 1 : 0, NotifyInfo = IsNotice ? Notices : new List<Packet_Text>() };
        }

        /// <summary>
        /// The store page of the client's platform: the App Store for iOS builds, else Google Play.
        /// </summary>
        private string Get_ClientUrl(E_Platform Platform)
        {
            E_UrlType UrlType = (Platform == E_Platform.IOS || Platform == E_Platform.IOS_Test) ? E_UrlType.GameCenter : E_UrlType.GooglePlay;

            if (Table.UrlInfo != null)
            {
                foreach (Packet_Url Url in Table.UrlInfo)
                {
                    if (Url != null && Url.UrlType == UrlType)
                        return Url.Url;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Dotted numbers compare part by part (1.10 is above 1.9); anything else compares as text.
        /// </summary>
        private static int Compare_Version(string Left, string Right)
        {
            Version LeftVersion, RightVersion;
            if (Version.TryParse(Pad_Version(Left), out LeftVersion) && Version.TryParse(Pad_Version(Right), out RightVersion))
                return LeftVersion.CompareTo(RightVersion);

            return string.CompareOrdinal(Left ?? string.Empty, Right ?? string.Empty);
        }

        private static string Pad_Version(string Value)
        {
            if (string.IsNullOrEmpty(Value)) return "0.0";
            return Value.Contains(".") ? Value : Value + ".0";
        }
        #endregion

        #region User
        /// <summary>
        /// Finds or makes the account of the key; each login raises LoginValue, the session value
        /// the later requests must carry.
        /// </summary>
        private Ack_Login Login(Req_Login Req)
        {
            if (Req == null || Req.UserInfo == null || string.IsNullOrEmpty(Req.UserInfo.Key_Account))
                return new Ack_Login() { Result = -1 };

            lock (StoreLock)
            {
                Store_Account Account = Store.Get_Account(Req.UserInfo.Key_Account);
                if (Account == null)
                    Account = Store.Add_Account(Req.UserInfo.Key_Account, Req.UserInfo.Key_Device);

                ++Account.LoginValue;
                Account.Key_Device = Req.UserInfo.Key_Device;
                if (BlockedAccounts.Contains(Account.Key_Account))
                    Account.IsBlock = true;

                Store.Save_Accounts();

                return new Ack_Login()
                {
                    Result = 1,
                    Key_User = Account.Key_User,
                    LoginValue = Account.LoginValue,
                    UserCode = Account.UserCode,
                    IsBlock = Account.IsBlock
                };
            }
        }

        /// <summary>
        /// The account of a request's Key_User, if its LoginValue is that of the latest login.
        /// </summary>
        private Store_Account Get_LoginUser(Req_UserWork Req)
        {
            if (Req == null) return null;

            Store_Account Account = Store.Get_User(Req.Key_User);
            if (Account == null || Account.LoginValue <= 0 || Account.LoginValue != Req.LoginValue)
                return null;

            if (BlockedAccounts.Contains(Account.Key_Account))
                Account.IsBlock = true;

            return Account;
        }

        private Ack_UserState UserState(Req_UserWork Req)
        {
            lock (StoreLock)
            {
                Store_Account Account = Get_LoginUser(Req);
                if (Account == null) return new Ack_UserState() { Result = -1 };

                return new Ack_UserState() { Result = 1, IsBlock = Account.IsBlock };
            }
        }

        private Ack_GameData GameData(Req_UserWork Req)
        {
            lock (StoreLock)
            {
                Store_Account Account = Get_LoginUser(Req);
                if (Account == null || Account.IsBlock) return new Ack_GameData() { Result = -1 };

                return new Ack_GameData()
                {
                    Result = 1,
                    Slot01_Time = Get_SlotTime(Account, 1),
                    Slot02_Time = Get_SlotTime(Account, 2),
                    Slot03_Time = Get_SlotTime(Account, 3)
                };
            }
        }

        private DateTime? Get_SlotTime(Store_Account Account, int SlotNumber)
        {
            Store_Slot Slot = Store.Get_Slot(Account.Key_User, SlotNumber);
            return Slot == null ? null : Slot.SaveTime;
        }

        /// <summary>
        /// Slot 1 is also where the client's autosaves go. The files are kept as sent.
        /// </summary>
        private Ack_GameSave GameDataSave(Req_GameSave Req)
        {
            lock (StoreLock)
            {
                Store_Account Account = Get_LoginUser(Req);
                if (Account == null || Account.IsBlock) return new Ack_GameSave() { Result = -1 };
                if (Req.SlotNumber < 1 || 3 < Req.SlotNumber || Req.SaveData == null)
                    return new Ack_GameSave() { Result = -1, SlotNumber = Req.SlotNumber };

                Store_Slot Slot = new Store_Slot() { SaveTime = Get_Now(), Files = Req.SaveData };
                Store.Set_Slot(Account.Key_User, Req.SlotNumber, Slot);

                return new Ack_GameSave() { Result = 1, SlotNumber = Req.SlotNumber, SaveTime = Slot.SaveTime };
            }
        }

        private Ack_GameLoad GameDataLoad(Req_GameLoad Req)
        {
            lock (StoreLock)
            {
                Store_Account Account = Get_LoginUser(Req);
                if (Account == null || Account.IsBlock) return null;
                if (Req.SlotNumber < 1 || 3 < Req.SlotNumber) return null;

                Store_Slot Slot = Store.Get_Slot(Account.Key_User, Req.SlotNumber);
                if (Slot == null || Slot.Files == null) return null;

                return new Ack_GameLoad() { Result = 1, LoadData = Slot.Files };
            }
        }

        /// <summary>
        /// Local time to the second with no zone, so the JSON carries no offset and the client shows
        /// the time as it is.
        /// </summary>
        private static DateTime Get_Now()
        {
            DateTime Now = DateTime.Now;
            return new DateTime(Now.Ticks - Now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Unspecified);
        }
        #endregion

        #region Purchase / Log
        /// <summary>
        /// Paid (1) only when a test has set PurchasePaid, the receipt is not empty and the store row
        /// is a real-money (Gold) one of the table; otherwise unpaid (-1).
        /// </summary>
        private Packet_Header PurchaseInvestigation(Req_Purchase Req)
        {
            bool IsPaid = false;

            if (PurchasePaid && Req != null && !string.IsNullOrEmpty(Req.Receipt))
            {
                if (Table.StoreInfo != null)
                {
                    foreach (Packet_Store Row in Table.StoreInfo)
                    {
                        if (Row != null && Row.IDX == Req.Key_Stroe && Row.CostType == E_CostType.Gold)
                            IsPaid = true;
                    }
                }
            }

            return new Packet_Header() { Result = IsPaid ? 1 : -1 };
        }

        /// <summary>
        /// Prints the line and answers success whatever the body holds.
        /// </summary>
        private Packet_Header LogClient(byte[] Body)
        {
            Req_Log Req = null;
            try { Req = Read<Req_Log>(Body); }
            catch (Exception) { }

            if (Req == null)
                Write_Line("[client log] (unreadable, " + (Body == null ? 0 : Body.Length) + " bytes)");
            else
                Write_Line("[client log] " + Req.LogType + " " + (Req.Message ?? string.Empty).Replace("\n", " | ")
                    + (string.IsNullOrEmpty(Req.Key_User) ? string.Empty : " (user " + Req.Key_User + ")"));

            return new Packet_Header() { Result = 1 };
        }

        private void Write_Line(string Line)
        {
            TextWriter Writer = Output;
            if (Writer == null) return;

            lock (Writer) { Writer.WriteLine(Line); Writer.Flush(); }
        }
        #endregion

        #region Body
        /// <summary>
        /// Packer framing read the client's way, with one fix: an older client's compressed body whose
        /// length is 255 mod 256 starts with 0xFF too, so a 0xFF body that is not JSON is read as LZ4.
        /// </summary>
        public static T Read<T>(byte[] Body) where T : class
        {
            if (Body == null || Body.Length == 0) return null;

            if (Body[0] != 0xFF)
                return Packer.UnPacking<T>(Body);

            try
            {
                T Value = Packer.UnPacking<T>(Body);
                if (Value != null) return Value;
            }
            catch (JsonException) { }

            if (Body.Length < 5) return null;

            int Length = BitConverter.ToInt32(Body, 0);
            if (Length < 0 || (long)Length > (long)(Body.Length - 4) * 255) return null;

            return SerializeIO.JsonDeSerialize<T>(LZ4.LZ4Codec.Decode(Body, 4, Body.Length - 4, Length));
        }
        #endregion
    }
}
