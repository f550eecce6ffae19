/*
 * Drives whole starts of the game and reads their effects from the run's data folder, the server's
 * store folder, PlayerPrefs and the server log. Get runs a read through StandIn.Host.Invoke and
 * hands the value back, and VersionKey uses it for the stored table version. Account reads the one
 * account in the server's accounts.json, and Slot1 polls for the uploaded slot file. Each test
 * reaches the main screen once, then changes something and calls run.Start to see how the next
 * start reacts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BriroDex;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start and the session: the cached table, offline and failed loads, the new-client answer, sign-in and
    // server login, progress kept over quit and pause, error logs sent to the server.
    public class SessionTests
    {
        /// <summary>
        /// The cached table; its write time and its bytes show whether a start downloaded it again.
        /// </summary>
        static string Table(GameRun run) => Path.Combine(run.DataDir, "GameTable.bin");

        static string VersionKey() => Get(() => PlayerPrefs.GetString("Key_GameVersion"));

        static T Get<T>(Func<T> read)
        {
            // The value is read after Invoke returns, so it holds the result only if Invoke has
            // run the action by then.
            T value = default;
            StandIn.Host.Invoke(() => value = read());
            return value;
        }

        /// <summary>
        /// Single throws unless the store holds exactly one account, so every use also checks that
        /// starts reuse one account.
        /// </summary>
        static GameServer.Store_Account Account(GameRun run) =>
            JsonConvert.DeserializeObject<GameServer.Store_Account[]>(File.ReadAllText(Path.Combine(run.StoreDir, "accounts.json"))).Single();

        /// <summary>The server's autosave slot of the run's user, once the request has landed (it runs on its own thread).</summary>
        static GameServer.Store_Slot Slot1(GameRun run, string keyUser)
        {
            string path = Path.Combine(run.StoreDir, "users", keyUser, "slot1.json");
            // At most 100 checks 50 ms apart, about 5 s; the result is null if the file never
            // appears.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(50);
            return File.Exists(path) ? JsonConvert.DeserializeObject<GameServer.Store_Slot>(File.ReadAllText(path)) : null;
        }

        [Fact]
        public void Second_start_with_the_same_table_version_loads_the_cached_table()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // An equal write time after the second start means the file was not rewritten.
            DateTime cached = File.GetLastWriteTimeUtc(Table(run));

            run.Start();
            string main = run.ToMainScreen();
            Assert.Contains("Page_Galaxy", main);
            Assert.Contains("Galaxy_1/Planet_2/Label_Cost: 50", main);
            Assert.True(Get(() => DataManager.instance.VersionSame));          // G_GameVersion answered 1
            Assert.Equal(cached, File.GetLastWriteTimeUtc(Table(run)));       // not downloaded again
        }

        [Fact]
        public void Another_table_version_or_an_unreadable_cache_downloads_the_table_again()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            byte[] table = File.ReadAllBytes(Table(run));

            // G_GameVersion answers -1: downloaded, and the server's version recorded.
            StandIn.Host.Invoke(() => PlayerPrefs.SetString("Key_GameVersion", "0"));
            run.Start();
            Assert.Contains("Page_Title", run.Do("wait 8", "screen"));
            Assert.False(Get(() => DataManager.instance.VersionSame));
            // With the server's 1 recorded, the next start sees the same version, so only the
            // unreadable cache below can make it download.
            Assert.Equal("1", VersionKey());

            // Same version, but the cache does not read: downloaded again.
            File.WriteAllText(Table(run), "garbage");
            run.Start();
            Assert.Contains("Galaxy_1/Planet_2/Label_Cost: 50", run.ToMainScreen());
            // The new file equals the first download byte for byte, so the garbage was replaced.
            Assert.Equal(table, File.ReadAllBytes(Table(run)));

            // Offline, a cache that does not read fails the load; the button drops the cache and its version, and quits.
            File.WriteAllText(Table(run), "garbage");
            run.Start(offline: true);
            Assert.Contains("Page_FailGameLoad", run.Do("wait 8", "screen"));
            run.Do("tap Btn_Exit");
            Assert.True(StandIn.Host.HasQuit);
            // With both the file and the version key gone, the next start has no cache and no
            // version on record, like a first start.
            Assert.False(File.Exists(Table(run)));
            Assert.Equal("", VersionKey());
        }

        [Fact]
        public void Offline_start_uses_the_cached_table()
        {
            using var run = new GameRun();
            run.ToMainScreen();

            run.Start(offline: true);
            string main = run.ToMainScreen();
            Assert.Contains("Page_Galaxy", main);
            Assert.Contains("Galaxy_1/Planet_2/Label_Cost: 50", main);
        }

        [Fact]
        public void Offline_start_with_no_cached_table_shows_FailGameLoad_whose_button_quits()
        {
            using var run = new GameRun(offline: true);
            // There was no earlier start, so there is no cached table, and offline there is no way
            // to get one.
            string failed = run.Do("wait 8", "screen");
            Assert.Contains("Page_FailGameLoad", failed);

            run.Do("tap Btn_Exit");
            Assert.True(StandIn.Host.HasQuit);
        }

        [Fact]
        public void A_client_below_the_server_minimum_gets_the_new_client_page_and_link()
        {
            // The first start has no table version on record, so it asks no G_GameVersion and plays.
            using var run = new GameRun(minClient: "2.0.0");
            Assert.Contains("Page_Galaxy", run.ToMainScreen());

            // This start has the version recorded by the first, so it asks the server and is
            // turned away by the 2.0.0 minimum.
            run.Start();
            Assert.Contains("Page_NewClient", run.Do("wait 8", "screen"));
            // Btn_OK opens the link, which appears in the screen output as an OpenURL line.
            Assert.Contains("[OpenURL] https://example.com/review/android", run.Do("tap Btn_OK", "wait 1", "screen"));
        }

        [Fact]
        public void First_start_signs_in_and_logs_in_and_the_options_show_the_user_code()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // The first account's user code shows as 000001, padded to six digits.
            Assert.Contains("Page_PopOption(Clone)/Label_ID: ID : 000001", run.Do("tap UIBtn_Option", "wait 1", "screen"));
            // LoginValue is the server's login count for the account: one after the first start.
            Assert.Equal(1, Account(run).LoginValue);
        }

        [Fact]
        public void Later_sign_ins_keep_the_account_and_a_blocked_one_gets_no_success()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // Signed in with the same account: G_UserState only (no new login), then the achievements view.
            Assert.Contains("[Social] ShowAchievementsUI", run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Achievement", "wait 1", "screen"));
            Assert.Equal(1, Account(run).LoginValue);

            // A later start logs the same account in again.
            run.Start();
            run.ToMainScreen();
            Assert.Contains("Label_ID: ID : 000001", run.Do("tap UIBtn_Option", "wait 1", "screen"));
            // The second start's login raises the count to 2 on the same account.
            Assert.Equal(2, Account(run).LoginValue);

            // After the server restarts with this account's key, the next start's user is blocked
            // (IsBlock true), and the achievements button then opens nothing.
            run.StartServer(null, Account(run).Key_Account);
            run.Start();
            run.ToMainScreen();
            Assert.DoesNotContain("ShowAchievementsUI", run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Achievement", "wait 1", "screen"));
            Assert.True(Get(() => (bool)DataManager.UserData.UserInfo.IsBlock));
        }

        [Fact]
        public void Escape_and_quit_keep_the_progress_locally_and_on_the_server()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            StandIn.Host.Invoke(() => DataManager.UserData.UserInfo.UserGoods.Crystal = 1234);   // not saved until the quit
            string keyUser = Get(() => DataManager.UserData.UserInfo.Key_User);

            Assert.Contains("Page_PopQuit", run.Do("key Escape", "wait 1", "screen"));
            run.Do("tap Btn_Yes");
            Assert.True(StandIn.Host.HasQuit);
            GameServer.Store_Slot slot = Slot1(run, keyUser);
            Assert.NotNull(slot);
            // Info02.bin is the goods file (the one Load_GoodsData reads in SaveTests); the slot
            // holds exactly the bytes saved on quit.
            Assert.Equal(File.ReadAllBytes(Path.Combine(run.DataDir, "Info02.bin")), slot.Files["Info02.bin"]);

            run.Start();
            // 1234 shows as 1,234: what the quit saved locally is what this start loads.
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 1,234", run.ToMainScreen());
        }

        [Fact]
        public void Pausing_saves_locally_only()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            string keyUser = Get(() => DataManager.UserData.UserInfo.Key_User);
            StandIn.Host.Invoke(() =>
            {
                DataManager.UserData.UserInfo.UserGoods.Crystal = 4321;
                // The non-public pause handler is called through reflection on
                // GameManager.instance, with no arguments.
                typeof(GameManager).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameManager.instance, null);
            });
            run.Do("wait 1");
            // Checked after one second without polling: no slot file means the pause sent nothing
            // to the server.
            Assert.False(File.Exists(Path.Combine(run.StoreDir, "users", keyUser, "slot1.json")));

            run.Start();
            // 4321 is read back on the next start, so the pause did save locally.
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 4,321", run.ToMainScreen());
        }

        [Fact]
        public void An_error_logged_while_playing_reaches_the_server()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            StandIn.Host.Invoke(() => Debug.LogError("session error"));
            run.Do("wait 1");
            // The server prints each received log as "[client log]", the log type, the message and
            // the user.
            Assert.Contains("[client log] Error session error (user ", run.ServerLog.ToString());
        }

        [Fact]
        public void Only_exceptions_asserts_and_errors_that_are_not_debug_lines_go_to_the_server()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            StandIn.Host.Invoke(() =>
            {
                Debug.Log("session log");
                Debug.LogWarning("session warning");
                // An error starting with ▷ counts as a debug line and is not sent.
                Debug.LogError("▷ session debug line");
                // An empty error is not sent either; the last check looks for the two spaces an
                // empty message would leave after "Error".
                Debug.LogError("");
                Debug.LogException(new InvalidOperationException("session exception"));
            });
            run.Do("wait 1");
            string server = run.ServerLog.ToString();
            // Exceptions are sent with their type name and message.
            Assert.Contains("[client log] Exception InvalidOperationException: session exception", server);
            Assert.DoesNotContain("session log", server);
            Assert.DoesNotContain("session warning", server);
            Assert.DoesNotContain("session debug line", server);
            Assert.DoesNotContain("[client log] Error  ", server);
        }
    }
}
