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

            Assert.DoesNotContain("Page_Tutorial_", run.Do("wait 3", "tap Page_Tutorial_001" + Close, "wait 0.1", "screen"));

            // Killed, not quit: only the closing wrote Info00.bin.
            run.Start();
            string again = run.ToMainScreen();
            Assert.Contains("Page_Galaxy", again);
            Assert.DoesNotContain("Page_Tutorial_", again);
            Assert.DoesNotContain("Page_PopNotification", again);
        }

        [Fact]
        public void Later_steps_open_at_their_triggers_and_once_only()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            run.Do("wait 1", "tap Page_Tutorial_000" + Close, "wait 3", "tap Page_Tutorial_001" + Close, "wait 0.1");

            // Step 2: the first tap on planet 1 once it is unlocked.
            run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.5", "tap Btn_Yes", "wait 1");
            string step2 = run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.1", "screen");
            Assert.Contains("Page_Tutorial_002", step2);

            // Each menu opens its step over it; the next opening of the menu no longer does.
            string open = "002";
            foreach (var (tap, page, step) in new[] {
                ("UIBtn_Manager", "Page_PopManager", "003"), ("UIBtn_Planet", "Page_PopPlanetInfo", "007"),
                ("UIBtn_Quest", "Page_PopQuestInfo", "006"), ("UIBtn_Option", "Page_PopOption", "011"),
                ("Btn_CloudSave", "Page_PopCloudSave", "012"), ("Btn_GasReset", "Page_PopStore", "009") })
            {
                string screen = run.Do("wait 3", "tap Page_Tutorial_" + open + Close, "wait 0.1", "tap " + tap, "wait 1", "screen");
                Assert.DoesNotContain("Page_Tutorial_" + open, screen);
                Assert.Contains(page, screen);
                Assert.Contains("Page_Tutorial_" + step, screen);
                open = step;
            }
            string cleared = run.Do("wait 3", "tap Page_Tutorial_009" + Close, "wait 0.1", "tap UIBtn_Manager", "wait 1", "screen");
            Assert.Contains("Page_PopManager", cleared);
            Assert.DoesNotContain("Page_Tutorial_", cleared);

            // Step 8: the gift timer (300 s) runs out.
            string gift = run.Do("wait 300", "screen");
            Assert.Contains("Icons(Clone)/Label_GiftRemainingTime: 00:00", gift);
            Assert.Contains("Page_Tutorial_008", gift);
            Assert.DoesNotContain("Page_Tutorial_008", run.Do("wait 3", "tap Page_Tutorial_008" + Close, "wait 2", "screen"));

            // Step 10: planet 1 opens with step 1 cleared; on the next start it is shown open at once.
            run.Start();
            string restart = run.ToMainScreen();
            Assert.Contains("Page_Tutorial_010", restart);
            Assert.DoesNotContain("Page_Tutorial_000", restart);
            Assert.DoesNotContain("Page_Tutorial_", run.Do("wait 3", "tap Page_Tutorial_010" + Close, "wait 0.1", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 0.1", "screen"));
        }
    }
}
