/*
 * Drives the game through GameRun's scripted commands ("tap", "wait", "screen", "quit") and checks
 * the text dump each one returns, covering options, help, links, notices, cloud save and load, and
 * GameManager.LoadGame. Game state that the dump does not show is read through Get, which runs the
 * read inside StandIn.Host.Invoke; Mixer builds on Get to read mixer volumes. Several tests call
 * run.Start again to see what a new start keeps. The cloud tests delete the files in run.DataDir
 * or write into run.StoreDir to act as a second device or a server answer. UnlockAndCollect gives
 * a known start of 11 crystals that later assertions compare against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BriroDex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Options (sound, vibrate, screen saving, language, links), cloud save and load, notices and GameManager.LoadGame,
    // from the start's scene.
    public class OptionsTests
    {
        /// <summary>
        /// The options page's close button; tests tap it before a restart when they expect the
        /// options to be saved.
        /// </summary>
        const string Close = "Page_PopOption(Clone)/Btn_Close";
        /// <summary>
        /// Prefix of planet 1's level label in the dump; tests append the expected text, such as
        /// "Locked", "Lv.1" or the Korean label.
        /// </summary>
        const string LabelLv = "Galaxy_1/Planet_1/Form_PlanetConsoleOrigin(Clone)/_Label_Lv/Label_text: ";

        /// <summary>
        /// Stores the result of read in a captured local from inside StandIn.Host.Invoke and
        /// returns it; if read is never assigned, the result is default(T).
        /// </summary>
        static T Get<T>(Func<T> read)
        {
            T value = default;
            StandIn.Host.Invoke(() => value = read());
            return value;
        }

        /// <summary>
        /// Volume value of one mixer channel; the sound test compares it with decibel figures, and
        /// 0 is what a fresh start has.
        /// </summary>
        static float Mixer(string channel) => Get(() => SoundManager.instance.Get_ChannelValue(SoundManager.E_AudioWorkType.Volume, channel));

        /// <summary>Unlocks planet 1 (free) and collects its crystals once: 11 crystals.</summary>
        static string UnlockAndCollect(GameRun run) =>
            run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 1", "tap Btn_Yes", "wait 3", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 6", "screen");

        [Fact]
        public void Sound_dials_and_mutes_set_the_mixer_and_are_saved_when_the_options_close()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // The dial's top is 180 of its 347 degrees, its left 90: volumes 0.519 and 0.259, in dB on the mixer.
            run.Do("tap UIBtn_Option", "wait 1", "tap Btn_BGM/Dial_Top", "tap Btn_SE/Dial_Left", "tap Btn_BGM_Mute", "tap Btn_SE_Mute");
            // The third argument rounds both values to two decimal places before comparing, so any
            // reading that rounds to -7.08 passes.
            Assert.Equal(-7.08f, Mixer("BGM"), 2);
            Assert.Equal(-15.70f, Mixer("SE"), 2);
            // Both mute taps must leave their channel's audio in the IsWalkOut state; both reads
            // run in a single Invoke.
            Assert.True(Get(() => SoundManager.instance.Get_ChannelAudio("BGM").IsWalkOut && SoundManager.instance.Get_ChannelAudio("SE").IsWalkOut));

            // Not saved while the page is open: a start now (as if the app was killed) has the defaults.
            run.Start();
            // Gives the new start time to run before the mixer and the saved flags are read.
            run.Do("wait 8");
            Assert.Equal(0f, Mixer("BGM"));
            Assert.False(Get(() => DataManager.UserData.Mute_BGM));

            run.ToMainScreen();
            // This pass sets only the BGM dial and the SE mute and then closes the page, so after
            // the restart BGM keeps its volume and only SE is muted.
            run.Do("tap UIBtn_Option", "wait 1", "tap Btn_BGM/Dial_Top", "tap Btn_SE_Mute", "tap " + Close, "wait 1");
            run.Start();
            run.Do("wait 8");
            Assert.Equal(-7.08f, Mixer("BGM"), 2);
            // 180 / 347 is about 0.5187; precision 4 compares to four decimal places.
            Assert.Equal(180f / 347f, Get(() => DataManager.UserData.Volume_BGM), 4);
            Assert.True(Get(() => DataManager.UserData.Mute_SE && !DataManager.UserData.Mute_BGM));
            Assert.True(Get(() => SoundManager.instance.Get_ChannelAudio("SE").IsWalkOut));
        }

        [Fact]
        public void The_vibrate_toggle_decides_whether_a_galaxy_unlock_vibrates()
        {
            // Each pass builds its own GameRun, which using var disposes at the end of the pass,
            // so the two cases start from the same state.
            foreach (bool on in new[] { false, true })
            {
                using var run = new GameRun();
                run.ToMainScreen();
                if (on)
                    run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Vibrate", "tap " + Close, "wait 1");
                // 1000 crystals are enough to pay for the galaxy unlock; the value is set inside
                // Invoke.
                StandIn.Host.Invoke(() => DataManager.UserData.UserInfo.UserGoods.Crystal = 1000);
                string unlock = run.Do("screen", "tap UIBtn_NextGalaxy", "wait 1", "tap Btn_Yes", "wait 1", "screen");
                Assert.Contains("Page_PopGalaxyUnlockResult", unlock);
                // The "[Vibrate]" marker must appear in the dump exactly when the toggle was
                // turned on.
                Assert.Equal(on, unlock.Contains("[Vibrate]"));
            }
        }

        [Fact]
        public void Screen_saving_lowers_the_frame_rate_and_idle_shows_the_saver_then_hides_the_galaxy_and_UI_until_a_touch()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // Off (the default): no saver however long the screen is idle.
            Assert.DoesNotContain("Page_ScreenSaver", run.Do("wait 65", "screen"));

            run.Do("tap UIBtn_Option", "wait 1", "tap Btn_ScreenSaver");
            // Turning screen saving on lowers the target frame rate right away, before the page
            // closes.
            Assert.Equal(40, Application.targetFrameRate);
            run.Do("tap " + Close);
            // 55 s of idle is still under the 60 s threshold, so no saver yet.
            Assert.DoesNotContain("Page_ScreenSaver", run.Do("wait 55", "screen"));
            // After TranslucentSec (60) of idle the saver shows over the game; BlackOutSec (3) later all is hidden.
            string saver = run.Do("wait 6", "screen");
            Assert.Contains("Off_UI/Page_ScreenSaver(Clone)", saver);
            Assert.Contains("Off_Galaxy/Page_Galaxy(Clone)", saver);
            // 4 s after the saver appears is past the 3 s black-out, so no page is shown and the
            // frame rate drops to 0.
            Assert.Contains("pages: (none)", run.Do("wait 4", "screen"));
            Assert.Equal(0, Application.targetFrameRate);

            // A touch brings back every page and restores the frame rate of 40.
            string back = run.Do("tap TouchWorker", "wait 1", "screen");
            Assert.Contains("Off_UI/Page_Tutorial_000(Clone)", back);               // the open step comes back
            Assert.Contains("Off_UI/Page_Interface(Clone)", back);
            Assert.Contains("Off_Galaxy/Page_Galaxy(Clone)", back);
            Assert.DoesNotContain("Page_ScreenSaver", back);
            Assert.Equal(40, Application.targetFrameRate);

            // A quit with the step open: it stays, and its handler asks for no page manager.
            var exceptions = new List<string>();
            // Collects every log entry of type Exception so the quit below can be checked for
            // none.
            Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Exception) exceptions.Add(condition); };
            run.Do("quit");
            Assert.Empty(exceptions);
        }

        [Fact]
        public void Language_choice_switches_the_labels_and_is_kept_for_the_next_start()
        {
            using var run = new GameRun();
            // Before any choice, the label shows the English "Locked".
            Assert.Contains(LabelLv + "Locked", run.ToMainScreen());
            Assert.Contains("Page_PopOption(Clone)/Label_Language/Label_text: English", run.Do("tap UIBtn_Option", "wait 1", "screen"));
            run.Do("tap Btn_Language", "wait 1");
            string korean = run.Do("tap Btn_Korean", "wait 1", "screen");
            // The trailing "\n" matches only the page's own line, not the lines of its child
            // paths, so this checks that the language page closed.
            Assert.DoesNotContain("Page_PopLanguage(Clone)\n", korean);
            Assert.Contains(LabelLv + "잠김", korean);
            Assert.Contains("Page_PopOption(Clone)/Label_Language/Label_text: 한국어", korean);
            // The notice too: G_Notify answers a row per language.
            Assert.Contains("Label_Desc/Label_text: 환영합니다, 사령관님!", run.Do("tap " + Close, "wait 1", "tap Page_Icons(Clone)/Btn_Notification", "wait 1", "screen"));

            // A new start must still show the Korean label.
            run.Start();
            Assert.Contains(LabelLv + "잠김", run.ToMainScreen());
            string english = run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Language", "wait 1", "tap Btn_English", "wait 1", "screen");
            Assert.Contains(LabelLv + "Locked", english);
            Assert.Contains("Label_Language/Label_text: English", english);
        }

        [Fact]
        public void Help_opens_on_the_part_of_the_page_that_opens_it_and_its_tabs_switch_parts()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            const string Help = "Page_PopHelp(Clone)/Content_";
            // The options open it as it is: at first the planets' part; its tabs switch the parts.
            Assert.Contains(Help + "Planet/Label_text: Tap a planet to collect", run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Info", "wait 1", "screen"));
            Assert.Contains(Help + "Galaxy/Label_text: Spend crystal on the next galaxy", run.Do("tap Btn_Help3", "screen"));
            // Btn_Help4 switches to the Option part; reopening from the options shows that part,
            // not the Galaxy part shown earlier.
            string option = run.Do("tap Btn_Help4", "tap Page_PopHelp(Clone)/Btn_Close", "tap Btn_Info", "wait 1", "screen");
            Assert.Contains(Help + "Option/Label_text: Options: sound", option);
            Assert.DoesNotContain(Help + "Galaxy", option);

            // Opened from the store, help shows its Store part, whichever part was shown last.
            string store = run.Do("tap Page_PopHelp(Clone)/Btn_Close", "tap " + Close, "wait 1", "tap UIBtn_Store", "wait 1", "tap Page_PopStore(Clone)/Btn_Help", "wait 1", "screen");
            Assert.Contains(Help + "Store/Label_text: The store sells cubes", store);
            Assert.DoesNotContain(Help + "Option", store);
        }

        [Fact]
        public void Link_buttons_open_the_tables_urls()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            string links = run.Do("tap UIBtn_Option", "wait 1", "tap Btn_Review", "tap Btn_Twitter", "tap Btn_Facebook", "tap Btn_Cafe", "screen");
            // The four links must appear in tap order; removing "\r" lets the expected "\n" breaks
            // match whatever line endings the dump uses.
            Assert.Contains("[OpenURL] https://example.com/review/android\n  [OpenURL] https://example.com/twitter\n"
                + "  [OpenURL] https://example.com/facebook\n  [OpenURL] https://example.com/cafe", links.Replace("\r", ""));
        }

        [Fact]
        public void Notification_button_asks_the_server_and_shows_the_notice_with_its_link()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            string notice = run.Do("tap Page_Icons(Clone)/Btn_Notification", "wait 1", "screen");
            Assert.Contains("Page_PopNotification(Clone)/Label_Desc/Label_text: Welcome, commander! The stars are waiting.", notice);
            // The page's own Btn_Notification opens the support link; Close then removes the page,
            // which the "\n" check below confirms.
            string link = run.Do("tap Page_PopNotification(Clone)/Btn_Notification", "tap Page_PopNotification(Clone)/Btn_Close", "wait 1", "screen");
            Assert.Contains("[OpenURL] https://example.com/support", link);
            Assert.DoesNotContain("Page_PopNotification(Clone)\n", link);
        }

        [Fact]
        public void Cloud_save_on_one_device_and_load_on_another_shows_the_saved_progress_after_the_restart()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            Assert.Contains("Label_Crystal: 11", UnlockAndCollect(run));
            string save = run.Do("tap UIBtn_Option", "wait 1", "tap Btn_CloudSave", "wait 1", "tap Btn_Slot02", "wait 1", "screen");
            Assert.Contains("Page_PopCloudSave(Clone)/Label_SaveInfo/Label_text: Save to Slot 1?", save);
            // No time is shown for the slot before the save.
            Assert.DoesNotContain("Label_Slot02:", save);
            string saved = run.Do("tap Btn_Save", "wait 1", "screen");
            Assert.Contains("Label_SuccessInfo/Label_text: Saved.", saved);
            // In the verbatim pattern, \\n matches a literal backslash and n, so the label must
            // read six digits, "\n" as text, then six digits.
            Assert.Matches(@"Page_PopCloudSave\(Clone\)/Label_Slot02: \d{6}\\n\d{6}", saved);

            // Another device of the same account: no local saves.
            foreach (string file in Directory.GetFiles(run.DataDir))
                File.Delete(file);
            run.Start();
            // Zero crystals shows that the local progress is gone.
            Assert.Contains("Label_Crystal: 0", run.ToMainScreen());
            // Slot 3 has a save time before 2000 (the server's placeholder), so it is shown empty.
            string keyUser = Get(() => DataManager.UserData.UserInfo.Key_User);
            // A slot with SaveTime in year 1 and no files.
            File.WriteAllText(Path.Combine(run.StoreDir, "users", keyUser, "slot3.json"), "{\"SaveTime\":\"0001-01-01T00:00:00\",\"Files\":{}}");
            string load = run.Do("tap UIBtn_Option", "wait 1", "tap Btn_CloudLoad", "wait 1", "tap Page_PopCloudLoad(Clone)/Btn_Slot03", "screen");
            Assert.DoesNotContain("Label_LoadInfo", load);                           // an empty slot is not offered
            Assert.Contains("Label_LoadInfo/Label_text: Load Slot 1? The game restarts.", run.Do("tap Page_PopCloudLoad(Clone)/Btn_Slot02", "screen"));
            // Loading quits the app, and the dump reports the quit.
            Assert.Contains("the application has quit", run.Do("tap Btn_Load", "wait 1"));

            run.Start();
            string main = run.ToMainScreen();
            // The 11 crystals and level 1 saved on the first device come back after the restart.
            Assert.Contains("Label_Crystal: 11", main);
            Assert.Contains(LabelLv + "Lv.1", main);
        }

        [Fact]
        public void Closing_the_cloud_load_without_loading_leaves_saving_on()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            UnlockAndCollect(run);
            run.Do("tap UIBtn_Option", "wait 1", "tap Btn_CloudLoad", "wait 1", "tap Page_PopCloudLoad(Clone)/Btn_Close", "wait 1", "quit");
            run.Start();
            // The 11 crystals survive the quit, so closing the load page without loading still let
            // the game save.
            Assert.Contains("Label_Crystal: 11", run.ToMainScreen());
        }

        [Fact]
        public void Cloud_save_and_load_are_refused_without_a_server_login()
        {
            // A blocked account: the login answers, but the slots are not asked for.
            using var run = new GameRun(false, null, SystemInfo.deviceUniqueIdentifier);
            run.ToMainScreen();
            string blocked = run.Do("tap UIBtn_Option", "wait 1", "tap Btn_CloudSave", "wait 1", "tap Btn_CloudLoad", "wait 1", "screen");
            // Neither cloud page opens.
            Assert.DoesNotContain("Page_PopCloud", blocked);

            // Offline: no login at all.
            run.StartServer();
            run.Start(offline: true);
            run.ToMainScreen();
            Assert.DoesNotContain("Page_PopCloud", run.Do("tap UIBtn_Option", "wait 1", "tap Btn_CloudSave", "wait 1", "tap Btn_CloudLoad", "wait 1", "screen"));
        }

        [Fact]
        public void LoadGame_reloads_the_saves_behind_the_loading_page()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // The unlock is saved at once, the collected crystals only later.
            Assert.Contains("Label_Crystal: 11", UnlockAndCollect(run));
            StandIn.Host.Invoke(() => GameManager.instance.LoadGame());
            string loaded = run.Do("wait 1", "screen");
            // LoadGame reads the saves back, and the crystals collected earlier were not saved
            // yet, so the count drops to 0 while the unlock stays.
            Assert.Contains("Label_Crystal: 0", loaded);
            Assert.Contains(LabelLv + "Lv.1", loaded);
            Assert.DoesNotContain("Page_Loading", loaded);
            // The Loading page is gone from the dump, but the page manager still holds its
            // instance.
            Assert.NotNull(Get(() => UI_Script.PageManager.instance.Get_Page<Page_Loading>(UI_Script.E_PageName.Loading)));
        }
    }
}
