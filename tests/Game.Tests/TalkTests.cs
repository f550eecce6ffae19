/*
 * Tests drive a GameRun with text commands ("tap", "wait", "screen", "quit"), where "screen"
 * returns the visible UI and the social log as text. Assertions check that text, the saved state
 * under DataManager.UserData and the progress and scores recorded on Social. HireAria brings a run
 * to a hired first manager and must come before SelectAria, which expects the manager menu open
 * with her list item. Touch only taps, so each test adds its own "wait" and "screen" when it needs
 * to read the result.
 */
using System.Linq;
using BriroDex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Characters, talk, touches, costumes, achievements and leaderboards (jobs.md §B 15, 16, 18, 19), run from the start.
    public class TalkTests
    {
        /// <summary>
        /// Path prefix of the first manager list item; button and costume names are appended to it.
        /// </summary>
        const string Aria = "Form_ListItem0/Form_Manager/";
        /// <summary>
        /// Prefix of a talk line in the screen text; assertions append the expected sentence after
        /// the ": ".
        /// </summary>
        const string Page = "Char_Manager_01(Clone)/Panel_TalkBox: ";

        /// <summary>Unlocks planet 1, taps it for crystals and hires its manager Aria (20 crystals) in the manager menu.</summary>
        static string HireAria(GameRun run)
        {
            // Taps below address the galaxy page, so the run must first reach the main screen.
            run.ToMainScreen();
            run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 1", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");
            // Four more planet taps, three seconds apart, gather the crystals the contract needs.
            for (int i = 0; i < 4; i++)
                run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 3");
            // The returned screen is taken right after the contract, so a caller can check what
            // hiring reported (as the leaderboard test does).
            return run.Do("tap UIBtn_Manager", "wait 2", "tap " + Aria + "Btn_Contract", "wait 2", "screen");
        }

        /// <summary>Selects Aria's face and closes the tutorial it opens, then opens the manager menu again.</summary>
        static string SelectAria(GameRun run)
        {
            // The screen is captured before the tutorial closes, while the greeting is still in
            // the talk box.
            string shown = run.Do("tap " + Aria + "Btn_CharSelect", "wait 2", "screen");
            // Reopening the manager menu lets later taps on Aria's costume and face buttons find
            // their targets.
            run.Do("wait 2", "tap Page_Tutorial_005(Clone)/Btn_Close", "wait 1", "tap UIBtn_Manager", "wait 2");
            return shown;
        }

        /// <summary>
        /// Taps without waiting or reading the screen; a count of 0 taps nothing.
        /// </summary>
        static void Touch(GameRun run, string zone, int count)
        {
            for (int i = 0; i < count; i++)
                run.Do("tap Touch_" + zone);
        }

        /// <summary>
        /// Read fresh on each use and cast to int so it compares with int literals.
        /// </summary>
        static int Cube => (int)DataManager.UserData.UserInfo.UserGoods.Cube;

        [Fact]
        public void Selecting_a_hired_managers_face_shows_her_page_with_a_greeting_then_idle_lines_and_deselecting_closes_it()
        {
            using var run = new GameRun();
            HireAria(run);

            string shown = SelectAria(run);
            Assert.Contains(Page + "Nice to meet you, commander.", shown);
            // Selecting sets the saved key to 1; deselecting at the end puts it back to 0.
            Assert.Equal(1, DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey);

            // No talk for 10-15 s, checked every 10 s: an idle line.
            Assert.Contains(Page + "All systems are running.", run.Do("wait 25", "screen"));

            // A second tap on the same face button deselects her and removes the character.
            string closed = run.Do("tap " + Aria + "Btn_CharSelect", "wait 2", "screen");
            Assert.DoesNotContain("Char_Manager_01", closed);
            Assert.Equal(0, DataManager.UserData.UserInfo.LocalOptions.SelectManagerKey);
        }

        [Fact]
        public void Touching_the_character_talks_counts_and_reports_achievements_at_200_and_1000_and_scores_every_50()
        {
            using var run = new GameRun();
            HireAria(run);
            SelectAria(run);

            foreach (var (zone, line) in new[] { ("Head", "Thank you."), ("Face", "That tickles."), ("Breast", "Please don't."), ("Body", "Hey!") })
                Assert.Contains(Page + line, run.Do("tap Touch_" + zone, "wait 1", "screen"));
            var counts = DataManager.UserData.UserInfo.User_Character;
            // One tap per zone leaves each saved count at exactly 1.
            Assert.Equal((1, 1, 1, 1), ((int)counts.Touch_Head, (int)counts.Touch_Face, (int)counts.Touch_Breast, (int)counts.Touch_Body));

            // 999 more head taps bring the head count to 1000, passing both achievement
            // thresholds.
            Touch(run, "Head", 999);
            string screen = run.Do("wait 1", "screen");
            Assert.Contains("Label_Cube: 10", screen);                      // 5 cubes at 200, 5 at 1000, once each
            // Exactly two progress reports, in order: the 200 one, then the 1000 one.
            Assert.Equal(new[] { "achievement_30009", "achievement_30010" },
                Social.ReportedProgress.Select(p => p.achievementID).ToArray());
            // A head count of 1000 gives 1000 / 50 = 20 posts: 50, 100, …, 1000.
            Assert.Equal(Enumerable.Range(1, 20).Select(i => 50L * i).ToArray(),  // the head board (Touch_Position 4)
                Social.ReportedScores.Where(s => s.board == "leaderboard_20004").Select(s => s.score).ToArray());

            // SD mode: saved, and the full figure's touch zones are gone.
            run.Do("tap Btn_SDManager", "wait 1");
            Assert.True(DataManager.UserData.UserInfo.LocalOptions.IsManagerSD);
            // With SD mode on, the full figure's touch zones no longer respond.
            Assert.Contains("not active", run.Do("tap Touch_Head"));
            run.Do("tap Btn_SDManager", "wait 1");
            Assert.False(DataManager.UserData.UserInfo.LocalOptions.IsManagerSD);
        }

        [Fact]
        public void A_costume_is_refused_without_cubes_bought_with_them_and_an_owned_one_is_selected_not_bought_again()
        {
            using var run = new GameRun();
            HireAria(run);
            SelectAria(run);

            // With 0 cubes the buy is refused, the price stays on the costume and the first
            // costume stays on screen.
            string refused = run.Do("tap " + Aria + "Costume_2/Btn_Costume", "wait 1", "tap Page_PopBuy(Clone)/Btn_Yes", "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Cube.", refused);
            Assert.Contains(Aria + "Costume_2/Panel_Point: 30", refused);
            Assert.Contains("Char_Manager_01(Clone)", refused);
            // The buy popup is still open after the refusal and has to be dismissed.
            run.Do("tap Page_PopBuy(Clone)/Btn_No");

            // 30 cubes from the touch achievements (200 and 1000 on three zones).
            foreach (string zone in new[] { "Head", "Face", "Breast" })
                Touch(run, zone, 1000);
            // Three zones × two thresholds × 5 cubes = 30, exactly the price of costume 2.
            Assert.Equal(30, Cube);

            string bought = run.Do("tap " + Aria + "Costume_2/Btn_Costume", "wait 1", "tap Page_PopBuy(Clone)/Btn_Yes", "wait 2", "screen");
            Assert.Contains("Char_Manager_02(Clone)/Panel_TalkBox: ", bought);
            Assert.DoesNotContain("Char_Manager_01(Clone)", bought);
            // Paying 30 from 30 leaves 0, and the price label goes away once the costume is owned.
            Assert.Contains("Label_Cube: 0", bought);
            Assert.DoesNotContain("Costume_2/Panel_Point", bought);
            var aria = DataManager.ManagerData.Get_Manager(1);
            Assert.Equal(2, (int)aria.Key_SelectCostume);

            // Owned costumes switch without the buy popup.
            Assert.Contains("Char_Manager_01(Clone)", run.Do("tap " + Aria + "Costume_1/Btn_Costume", "wait 2", "screen"));
            string again = run.Do("tap " + Aria + "Costume_2/Btn_Costume", "wait 2", "screen");
            Assert.Contains("Char_Manager_02(Clone)", again);
            Assert.DoesNotContain("Page_PopBuy", again);

            // The buy itself refuses an owned costume, the free ones and a manager not hired, and takes nothing.
            foreach (var (manager, idx) in new[] { (aria, (byte)2), (aria, (byte)1), (DataManager.ManagerData.Get_Manager(2), (byte)2) })
            {
                // Starts as null so that Assert.False also fails if the callback is never called.
                bool? result = null;
                // The three cases are Aria's owned costume 2, the free costume 1, and manager 2,
                // who is not hired.
                DataManager.StoreData.Buy_Costume(manager, idx, r => result = r);
                Assert.False(result);
            }
            // None of the refused buys took any cubes.
            Assert.Equal(0, Cube);
        }

        [Fact]
        public void Unlocking_every_planet_of_a_galaxy_reports_its_achievement_for_cubes_and_the_options_show_the_achievements()
        {
            using var run = new GameRun();
            HireAria(run);                                                 // Aria collects 250 crystals for planets 2 and 3
            run.Do("wait 80");
            foreach (string planet in new[] { "Planet_2", "Planet_3" })
                run.Do("tap Galaxy_1/" + planet + "/Btn_Planet", "wait 1", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");
            string screen = run.Do("screen");
            Assert.Contains("[Social] ReportProgress achievement_30001 100", screen);
            // The galaxy achievement pays 5 cubes.
            Assert.Contains("Label_Cube: 5", screen);

            string shown = run.Do("tap UIBtn_Option", "wait 2", "tap Btn_Achievement", "wait 2", "screen");
            Assert.Contains("[Social] ShowAchievementsUI", shown);

            // Paid once: the next start loads the cleared record before the planets.
            run.Do("quit");
            // After a restart the balance stays at 5 and is not paid a second time.
            run.Start();
            Assert.Contains("Label_Cube: 5", run.ToMainScreen());
        }

        [Fact]
        public void Manager_levels_and_the_reset_count_are_posted_to_the_leaderboards_and_the_options_show_them()
        {
            using var run = new GameRun();
            // Hiring posts manager level 1; the second contract, a level up, posts 2.
            Assert.Contains("[Social] ReportScore leaderboard_20005 1", HireAria(run));
            Assert.Contains("[Social] ReportScore leaderboard_20005 2", run.Do("tap " + Aria + "Btn_Contract", "wait 2", "screen"));

            // Closes the manager menu so that the options button can be reached.
            run.Do("tap UIBtn_Manager", "wait 1");
            string shown = run.Do("tap UIBtn_Option", "wait 2", "tap Btn_LeaderBoard", "wait 2", "screen");
            Assert.Contains("[Social] ShowLeaderboardUI", shown);

            // Aria collects the 1000 crystals of galaxy 2; then the big bang posts the reset count.
            run.Do("tap UIBtn_Option", "wait 300", "tap Galaxy_1/UIBtn_NextGalaxy", "wait 1", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");
            // The first big bang posts a reset count of 1.
            string reset = run.Do("tap Btn_GasReset", "wait 1", "tap Form_ListItem0/Store_Form/Btn_Contract", "wait 1",
                "tap Page_PopReset(Clone)/Btn_Yes", "wait 1", "screen");
            Assert.Contains("[Social] ReportScore leaderboard_20007 1", reset);
        }

        [Fact]
        public void Before_sign_in_an_achievement_pays_nothing_and_after_the_options_sign_in_the_next_touch_pays_it()
        {
            using var run = new GameRun();
            HireAria(run);
            SelectAria(run);
            run.Do("tap UIBtn_Manager", "wait 1");
            // Replacing Social.Active with the local platform leaves the player signed out.
            Social.Active = new UnityEngine.SocialPlatforms.Local();       // signed out (the sign-in service dropped the user)

            // 210 taps pass the 200 threshold while signed out, and nothing is paid or reported.
            Touch(run, "Head", 210);
            Assert.Equal(0, Cube);
            Assert.Empty(Social.ReportedProgress);

            run.Do("tap UIBtn_Option", "wait 2", "tap Btn_Achievement", "wait 2");   // signs in, then shows the view
            // Signing in alone pays nothing; the reward comes with the next touch.
            Assert.Equal(0, Cube);
            run.Do("tap UIBtn_Option", "wait 1", "tap Touch_Head", "wait 1");
            // Tap 211 pays the 200-tap achievement once (5 cubes). The 1000-tap one is not
            // reached.
            Assert.Equal(5, Cube);
            Assert.Equal(new[] { "achievement_30009" }, Social.ReportedProgress.Select(p => p.achievementID).ToArray());
        }

        [Fact]
        public void The_selected_manager_and_the_touch_counts_come_back_on_the_next_start_with_a_login_line()
        {
            using var run = new GameRun();
            HireAria(run);
            SelectAria(run);
            // Three head taps followed by a clean quit, so both the touch count and the selection
            // are saved.
            Touch(run, "Head", 3);
            run.Do("quit");

            run.Start();
            Assert.Contains(Page + "Welcome back.", run.ToMainScreen());
            Assert.Equal(3, (int)DataManager.UserData.UserInfo.User_Character.Touch_Head);
        }
    }
}
