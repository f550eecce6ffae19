using System;
using System.Text.RegularExpressions;
using BriroDex;
using Xunit;

namespace Game.Tests
{
    /// <summary>The gift (rewarded ad), the space objects and the expedition, from the start's scene.</summary>
    public class GiftTests
    {
        const string Icons = "Page_Icons(Clone)/";
        const string Result = "Page_PopGiftResult(Clone)/Label_GiftResult/Label_text: ";
        static readonly Regex GiftText = new Regex(Regex.Escape(Result) + @"(You got (\d+) cubes!|Faster production for \d+ seconds!|You got [\d.A-Z]+ crystal!)");

        /// <summary>Runs `wait 1` until the screen shows the text (game time; at most maxSec seconds).</summary>
        static string WaitFor(GameRun run, string text, int maxSec)
        {
            for (int i = 0; i < maxSec; i++)
            {
                string screen = run.Do("wait 1", "screen");
                if (screen.Contains(text))
                    return screen;
            }
            throw new Xunit.Sdk.XunitException("not shown within " + maxSec + " s: " + text);
        }

        static int Cubes(string screen) => int.Parse(Regex.Match(screen, @"Label_Cube: (\d+)").Groups[1].Value);

        /// <summary>Moves the running expedition's start back by its whole time, as if that time had passed.</summary>
        static void Rewind_Expedition()
        {
            var data = DataManager.instance.ExpeditionData;
            data.StartTime = (long)data.StartTime - (long)DataManager.instance.Get_Expedition((int)data.Key_Expedition).DelayTicks;
        }

        [Fact]
        public void Gift_box_shows_an_ad_once_the_timer_is_ready_and_gives_a_reward_from_the_AD_table()
        {
            using var run = new GameRun();
            run.ToMainScreen();

            // Before the timer is ready: the countdown, and no Yes to tap.
            string early = run.Do("tap Btn_GiftBox", "wait 1", "screen");
            Assert.Contains("Page_PopGift(Clone)/Label_Subject/Label_text: Next gift in 04:5", early);
            Assert.Contains("error: 'Btn_Yes' is not active", run.Do("tap Btn_Yes"));

            // A second tap closes the pop-up; after ADIntervalSec (300 s) the gift is ready.
            string ready = run.Do("tap Btn_GiftBox", "wait 300", "tap Btn_GiftBox", "wait 1", "screen");
            Assert.Contains(Icons + "Label_GiftRemainingTime: 00:00", ready);
            Assert.Contains("Page_PopGift(Clone)/Label_Subject/Label_text: Watch an ad for a gift?", ready);

            string shown = run.Do("tap Btn_Yes", "wait 0.5", "screen");
            Assert.Contains("[Advertisement] Show (default): Finished", shown);
            Assert.DoesNotContain("Page_PopGift(Clone)", shown);
            Match gift = GiftText.Match(shown);
            Assert.True(gift.Success, shown);
            if (gift.Groups[2].Success)
                Assert.Equal(int.Parse(gift.Groups[2].Value), Cubes(shown));
            // The timer starts again.
            Assert.Contains(Icons + "Label_GiftRemainingTime: 05:00", shown);

            // The result closes when its animation ends.
            Assert.DoesNotContain("Page_PopGiftResult", run.Do("wait 3", "screen"));
        }

        [Fact]
        public void Gift_count_pays_the_ad_clear_cubes_at_the_maximum_and_survives_a_restart()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            run.Do("wait 300");
            var store = DataManager.UserData.UserInfo.UserStore;
            // The eighth ad of ADMaxCount 8 (ADClearCube 5).
            store.ADViewCount = 7;
            string pop = run.Do("tap Btn_GiftBox", "wait 1", "screen");
            Assert.Contains("Page_PopGift(Clone)/Label_ADCount: 7/8", pop);
            Assert.Contains("Page_PopGift(Clone)/Label_ADClear/Label_text: When the count is full, that ad pays bonus cubes and the count starts again.", pop);

            string shown = run.Do("tap Btn_Yes", "wait 0.5", "screen");
            Match gift = GiftText.Match(shown);
            Assert.True(gift.Success, shown);
            Assert.Equal(5 + (gift.Groups[2].Success ? int.Parse(gift.Groups[2].Value) : 0), Cubes(shown));
            Assert.Equal(0, (int)(short)store.ADViewCount);
            // The ad-clear animation follows the gift's, then the pop-up closes.
            Assert.Contains("Page_PopGiftResult", run.Do("wait 3", "screen"));
            Assert.DoesNotContain("Page_PopGiftResult", run.Do("wait 2", "screen"));

            // Watched once more after the timer: the count and the running timer are saved on quit.
            run.Do("wait 300", "tap Btn_GiftBox", "wait 1", "tap Btn_Yes", "wait 100", "quit");
            run.Start();
            string again = run.ToMainScreen();
            Assert.Matches(Regex.Escape(Icons) + "Label_GiftRemainingTime: 03:1", again);
            Assert.Contains("Page_PopGift(Clone)/Label_ADCount: 1/8", run.Do("tap Btn_GiftBox", "wait 1", "screen"));
        }

        [Fact]
        public void Space_objects_launch_over_time_and_give_their_goods_when_tapped_to_zero_HP()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            const string Explorer = "Galaxy_1/StarWay/SpaceObject_2";

            // The explorer (model 2: HP 3, 1 cube in galaxy 1) comes with the alert on the icons.
            string seen = WaitFor(run, Explorer + "/Label_Name/Label_text: Explorer", 300);
            Assert.Contains(Icons + "Obj_Alert/Label_text: Something approaches galaxy 1!", seen);
            int kits = int.Parse(Regex.Match(seen, @"Label_KitCount: (\d+)").Groups[1].Value);
            int cubes = Cubes(seen);

            string hit = run.Do("tap " + Explorer + "/Btn_Touch", "tap " + Explorer + "/Btn_Touch", "screen");
            Assert.Contains(Icons + "Label_KitCount: " + (kits - 2), hit);
            Assert.Equal(cubes, Cubes(hit));

            string done = run.Do("tap " + Explorer + "/Btn_Touch", "wait 0.3", "screen");
            Assert.Contains(Icons + "Label_KitCount: " + (kits - 3), done);
            Assert.Contains(Explorer + "/Label_Text: 1", done);
            Assert.Equal(cubes + 1, Cubes(done));
            // It stays where it was hit while its delete animation plays: the slow-down's end (0.5 s) does not move it.
            var hitAt = StandIn.Host.Find(Explorer).transform.localPosition;
            run.Do("wait 0.5");
            Assert.Equal(hitAt, StandIn.Host.Find(Explorer).transform.localPosition);

            // The delete animation ends it; the alert hides when its own animation ends.
            string after = run.Do("wait 3", "screen");
            Assert.DoesNotContain(Explorer, after);
            Assert.DoesNotContain("Obj_Alert", after);
        }

        [Fact]
        public void Space_object_taps_need_a_kit_and_kits_charge_one_every_3_seconds_up_to_13()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            Assert.Contains(Icons + "Label_KitCount: 13", run.Do("wait 60", "screen"));
            Assert.Contains(Icons + "Label_KitCount: 13", run.Do("wait 10", "screen"));

            const string Explorer = "Galaxy_1/StarWay/SpaceObject_2";
            string seen = WaitFor(run, Explorer + "/Label_Name", 300);
            int cubes = Cubes(seen);
            var battle = DataManager.SpaceObjectData.BattleInfo;
            battle.ObjCount = 0;
            battle.ObjCharging_ElapseTimeSec = 0;

            // With no kit the taps do nothing: no HP is lost and no goods are given.
            string none = run.Do("tap " + Explorer + "/Btn_Touch", "tap " + Explorer + "/Btn_Touch", "tap " + Explorer + "/Btn_Touch", "wait 0.3", "screen");
            Assert.DoesNotContain(Explorer + "/Label_Text", none);
            Assert.Equal(cubes, Cubes(none));
            Assert.Equal(0, (int)battle.ObjCount);

            // One kit after 3 s: one tap, one HP.
            run.Do("wait 2.8");
            Assert.Equal(1, (int)battle.ObjCount);
            run.Do("tap " + Explorer + "/Btn_Touch", "tap " + Explorer + "/Btn_Touch");
            Assert.Equal(0, (int)battle.ObjCount);
            Assert.Equal(2, StandIn.Host.Find(Explorer).GetComponent<SpaceObject>().HP);
        }

        [Fact]
        public void Expedition_starts_on_the_clock_ignores_taps_while_it_runs_and_then_pays_its_cubes()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            const string First = "Form_ListItem0/Form_Expedition";

            string list = run.Do("tap Btn_Expedition", "wait 1", "screen");
            Assert.Contains(First + "/Label_Subject/Label_text: 1-hour expedition", list);
            Assert.Contains(First + "/Label_Goods/Label_text: 5 ~ 10 cubes", list);
            Assert.Contains("Form_ListItem1/Form_Expedition/Label_Subject/Label_text: 2-hour expedition", list);

            string running = run.Do("tap " + First + "/Btn_Expedition", "wait 1", "screen");
            Assert.DoesNotContain("Page_PopExpedition", running);
            Assert.Contains(Icons + "Label_Time: 00:59:5", running);
            int cubes = Cubes(running);

            // A tap while it runs does nothing.
            string tapped = run.Do("tap " + Icons + "Btn_Expedition", "wait 1", "screen");
            Assert.DoesNotContain("Page_PopExpedition", tapped);
            Assert.DoesNotContain("Page_PopGiftResult", tapped);
            Assert.Equal(cubes, Cubes(tapped));

            Rewind_Expedition();
            Assert.DoesNotContain("Label_Time", run.Do("wait 1", "screen"));
            string done = run.Do("tap " + Icons + "Btn_Expedition", "wait 0.5", "screen");
            Match brought = Regex.Match(done, Regex.Escape(Result) + @"The expedition brought (\d+) cubes\.");
            Assert.True(brought.Success, done);
            int got = int.Parse(brought.Groups[1].Value);
            Assert.InRange(got, 5, 10);
            Assert.Equal(cubes + got, Cubes(done));

            // The result closes, and the next tap opens the list again.
            Assert.DoesNotContain("Page_PopGiftResult", run.Do("wait 3", "screen"));
            Assert.Contains("Page_PopExpedition", run.Do("tap Btn_Expedition", "wait 1", "screen"));
        }

        [Fact]
        public void Expedition_opens_the_next_entry_only_after_the_last_open_one_and_a_run_survives_a_restart()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            const string Second = "Form_ListItem1/Form_Expedition/Btn_Expedition";

            // The second entry is closed until the first has been sent.
            string closed = run.Do("tap Btn_Expedition", "wait 1", "tap " + Second, "wait 1", "screen");
            Assert.Contains("Page_PopExpedition", closed);
            Assert.DoesNotContain("Label_Time", closed);

            run.Do("tap Form_ListItem0/Form_Expedition/Btn_Expedition", "wait 1", "quit");
            run.Start();
            // Saved on quit: still running after a new start.
            Assert.Contains(Icons + "Label_Time: 00:59:", run.ToMainScreen());
            Rewind_Expedition();
            run.Do("wait 1", "tap " + Icons + "Btn_Expedition", "wait 3");

            // Now the second one (crystals worth 600-1200 s of output) can be sent.
            string second = run.Do("tap Btn_Expedition", "wait 1", "tap " + Second, "wait 1", "screen");
            Assert.Contains(Icons + "Label_Time: 01:59:5", second);
            Rewind_Expedition();
            string done = run.Do("wait 1", "tap " + Icons + "Btn_Expedition", "wait 0.5", "screen");
            Assert.Matches(Regex.Escape(Result) + @"The expedition brought [\d.A-Z]+ crystal\.", done);
            Assert.Equal(0, (int)DataManager.instance.ExpeditionData.Key_Expedition);
        }
    }
}
