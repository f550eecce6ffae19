// The stand-in for the game's server: its per-user store (accounts and cloud save slots), kept as
// JSON files in one folder so a restarted server finds its users again.
namespace GameServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Newtonsoft.Json;

    /// <summary>
    /// One account, found by the platform account key the client sends on login.
    /// </summary>
    public class Store_Account
    {
        public string Key_Account;
        public string Key_Device;
        public string Key_User;
        /// <summary>
        /// Raised on every login; the client must send the latest one back.
        /// </summary>
        public long LoginValue;
        public string UserCode;
        public bool IsBlock;
    }

    /// <summary>
    /// One cloud slot: the save time and the client's files, kept as they came.
    /// </summary>
    public class Store_Slot
    {
        public DateTime? SaveTime;
        public SortedList<string, byte[]> Files;
    }

    /// <summary>
    /// Layout: accounts.json (every account) and users/&lt;Key_User&gt;/slot&lt;N&gt;.json. Key_User is made
    /// here from hex digits only, so it is safe as a folder name. Not thread-safe: the server calls
    /// it under its own lock.
    /// </summary>
    public class UserStore
    {
        private const string AccountFile = "accounts.json";

        private readonly string Folder;
        private SortedList<string, Store_Account> DicAccount = new SortedList<string, Store_Account>(StringComparer.Ordinal);

        public UserStore(string Folder)
        {
            this.Folder = Path.GetFullPath(Folder);
            Directory.CreateDirectory(this.Folder);

            string FilePath = Path.Combine(this.Folder, AccountFile);
            if (File.Exists(FilePath))
            {
                List<Store_Account> List = JsonConvert.DeserializeObject<List<Store_Account>>(File.ReadAllText(FilePath));
                if (List != null)
                {
                    foreach (Store_Account Account in List)
                    {
                        if (Account != null && !string.IsNullOrEmpty(Account.Key_Account))
                            DicAccount[Account.Key_Account] = Account;
                    }
                }
            }
        }

        #region Account
        public Store_Account Get_Account(string Key_Account)
        {
            Store_Account Account;
            return DicAccount.TryGetValue(Key_Account, out Account) ? Account : null;
        }

        public Store_Account Get_User(string Key_User)
        {
            if (string.IsNullOrEmpty(Key_User)) return null;

            foreach (Store_Account Account in DicAccount.Values)
            {
                if (Account.Key_User == Key_User)
                    return Account;
            }

            return null;
        }

        /// <summary>
        /// A new account gets a fresh Key_User and the next UserCode (000001, 000002, ...).
        /// </summary>
        public Store_Account Add_Account(string Key_Account, string Key_Device)
        {
            Store_Account Account = new Store_Account()
            {
                Key_Account = Key_Account,
                Key_Device = Key_Device,
                Key_User = Guid.NewGuid().ToString("N"),
                LoginValue = 0,
                UserCode = (DicAccount.Count + 1).ToString("D6"),
                IsBlock = false
            };

            DicAccount[Key_Account] = Account;
            return Account;
        }

        public void Save_Accounts()
        {
            Write_File(Path.Combine(Folder, AccountFile), new List<Store_Account>(DicAccount.Values));
        }
        #endregion

        #region Slot
        public Store_Slot Get_Slot(string Key_User, int SlotNumber)
        {
            string FilePath = Get_SlotPath(Key_User, SlotNumber);
            if (!File.Exists(FilePath)) return null;

            return JsonConvert.DeserializeObject<Store_Slot>(File.ReadAllText(FilePath));
        }

        public void Set_Slot(string Key_User, int SlotNumber, Store_Slot Slot)
        {
            string FilePath = Get_SlotPath(Key_User, SlotNumber);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            Write_File(FilePath, Slot);
        }

        private string Get_SlotPath(string Key_User, int SlotNumber)
        {
            return Path.Combine(Folder, "users", Key_User, "slot" + SlotNumber + ".json");
        }
        #endregion

        private static void Write_File(string FilePath, object Data)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}
