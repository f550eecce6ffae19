using Xunit;

namespace Game.Tests
{
    // The tutorial (Page_Tutorial, Tutorial_000 to Tutorial_012): each step opens at its trigger, closes with its
    // button once its wait is over, sets its clear flag, saves Info00.bin and opens the next page where it names one.
    public class TutorialTests
    {
        const string Close = "(Clone)/Btn_Close";

        [Fact]
        public void First_steps_close_with_their_button_chain_and_stay_cleared_after_a_restart()
        {
            using var run = new GameRun();
            Assert.Contains("Page_Tutorial_000", run.ToMainScreen());

            // The button does nothing until WaitSec (3 s) has passed since the step opened.
            Assert.Contains("Page_Tutorial_000", run.Do("tap Page_Tutorial_000" + Close, "wait 0.1", "screen"));

            string next = run.Do("wait 1", "tap Page_Tutorial_000" + Close, "wait 0.1", "screen");
            Assert.DoesNotContain("Page_Tutorial_000", next);
            Assert.Contains("Page_Tutorial_001", next);
            Assert.True(GameManager.instance.OnTutorial);                     // step 0's close leaves step 1's flag

            Assert.DoesNotContain("Page_Tutorial_", run.Do("wait 3", "tap Page_Tutorial_001" + Close, "wait 0.1", "screen"));

            // Killed, not quit: only the closing wrote Info00.bin.
            run.Start();
            string again = run.ToMainScreen();
            Assert.Contains("Page_Galaxy", again);
            Assert.DoesNotContain("Page_Tutorial_", again);
            Assert.DoesNotContain("Page_PopNotification", again);
        }

        // Step 10 closes itself while step 11 shows, and the planet's unlock goes on.
        [Fact]
        public void Step_10_stays_away_while_another_step_shows_and_the_unlock_goes_on()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            run.Do("wait 1", "tap Page_Tutorial_000" + Close, "wait 3", "tap Page_Tutorial_001" + Close, "wait 0.1",
                   "tap UIBtn_Option", "wait 1", "tap Page_PopOption(Clone)/Btn_Close", "wait 1");
            string screen = run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.5", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3", "screen");
            Assert.DoesNotContain("[Exception]", screen);
            Assert.Contains("Page_Tutorial_011", screen);
            Assert.DoesNotContain("Page_Tutorial_010", screen);
            Assert.True(GameManager.instance.OnTutorial);                     // still set for step 11
        }

        // Steps 0 and 1 cleared, planet 1 bought: step 10 shows as it opens (left open here); tapped: step 2 shows.
        static void ToStep2(GameRun run)
        {
            run.ToMainScreen();
            run.Do("wait 1", "tap Page_Tutorial_000" + Close, "wait 3", "tap Page_Tutorial_001" + Close, "wait 0.1",
                   "tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.5", "tap Page_PopUnlock(Clone)/Btn_Yes");
            Assert.Contains("Page_Tutorial_010", run.Do("wait 3", "screen"));
            Assert.Contains("Page_Tutorial_002", run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.1", "screen"));
        }

        // Closes the open step after its wait, then runs the commands and returns the screen.
        static string After(GameRun run, string step, params string[] commands)
        {
            run.Do("wait 3", "tap Page_Tutorial_" + step + Close, "wait 0.1");
            string screen = run.Do(commands) + run.Do("wait 1", "screen");
            Assert.DoesNotContain("Page_Tutorial_" + step, screen);
            return screen;
        }

        [Fact]
        public void Manager_steps_follow_and_the_notice_opens_once_steps_1_to_4_are_cleared()
        {
            using var run = new GameRun();
            ToStep2(run);

            string step3 = After(run, "002", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 5", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 5", "tap UIBtn_Manager");
            Assert.Contains("Page_PopManager", step3);
            Assert.Contains("Page_Tutorial_003", step3);

            // Hiring the first manager: step 4; choosing her face: step 5.
            string step4 = After(run, "003", "tap Form_ListItem0/Form_Manager/Btn_Contract");
            Assert.Contains("Form_Manager/Label_Btn/Label_text: Level up", step4);
            Assert.Contains("Page_Tutorial_004", step4);
            string step5 = After(run, "004", "tap Form_ListItem0/Form_Manager/Btn_CharSelect");
            Assert.Contains("Char_Manager_01", step5);
            Assert.Contains("Page_Tutorial_005", step5);
            After(run, "005");

            run.Start();
            string again = run.ToMainScreen();
            Assert.Contains("PopNotification(Clone)/Label_Desc/Label_text: Welcome, commander! The stars are waiting.", again);
            Assert.Contains("Page_Tutorial_010", again);
            foreach (string step in new[] { "000", "002", "003", "004", "005" })
                Assert.DoesNotContain("Page_Tutorial_" + step, again);
        }

        [Fact]
        public void Menu_and_gift_steps_open_at_their_triggers_and_once_only()
        {
            using var run = new GameRun();
            ToStep2(run);

            string open = "002";
            foreach (var (tap, page, step) in new[] {
                ("UIBtn_Planet", "Page_PopPlanetInfo", "007"), ("UIBtn_Quest", "Page_PopQuestInfo", "006"),
                ("UIBtn_Option", "Page_PopOption", "011"), ("Btn_CloudSave", "Page_PopCloudSave", "012"),
                ("Btn_GasReset", "Page_PopStore", "009") })
            {
                string screen = After(run, open, "tap " + tap);
                Assert.Contains(page, screen);
                Assert.Contains("Page_Tutorial_" + step, screen);
                open = step;
            }
            string cleared = After(run, "009", "tap UIBtn_Planet");
            Assert.Contains("Page_PopPlanetInfo", cleared);
            Assert.DoesNotContain("Page_Tutorial_007", cleared);

            // Step 8: the gift timer (300 s) runs out.
            string gift = run.Do("wait 300", "screen");
            Assert.Contains("Icons(Clone)/Label_GiftRemainingTime: 00:00", gift);
            Assert.Contains("Page_Tutorial_008", gift);
            After(run, "008", "wait 1");
        }
    }
}
