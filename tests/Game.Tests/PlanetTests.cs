using BriroDex;
using PM_Data;
using Xunit;

namespace Game.Tests
{
    // Planets and galaxies, run from the start through the host loop's commands.
    public class PlanetTests
    {
        const string Planet1 = "Galaxy_1/Planet_1/";
        const string Console1 = Planet1 + "Form_PlanetConsoleOrigin(Clone)/";
        const string Upgrade1 = Console1 + "_Btn_Upgrade";
        const string Boost1 = Console1 + "_Btn_Boost";

        static User_Goods Goods => DataManager.UserData.UserInfo.UserGoods;
        static Data_Planet Planet(int idx) => DataManager.PlanetData.Get_Planet(idx);

        /// <summary>The main screen with the first tutorial step closed.</summary>
        static GameRun MainScreen()
        {
            var run = new GameRun();
            run.ToMainScreen();
            run.Do("wait 2", "tap Page_Tutorial_000(Clone)/Btn_Close", "wait 1");
            return run;
        }

        /// <summary>Planet 1 is free: PopUnlock, Yes, and the unlock effect.</summary>
        static void UnlockPlanet1(GameRun run) => run.Do("tap " + Planet1 + "Btn_Planet", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");

        /// <summary>A tap on the planet opens its console; a hold on Btn_Upgrade repeats the upgrade until it is refused.</summary>
        static string HoldUpgrade(GameRun run, int seconds) => run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", $"hold {Upgrade1} {seconds}", "screen");

        [Fact]
        public void Tapping_an_unlocked_planet_collects_its_crystals_and_builds_up_gas()
        {
            using var run = MainScreen();
            UnlockPlanet1(run);
            // A second tap while the collection runs starts no second one.
            string screen = run.Do("tap " + Planet1 + "Btn_Planet", "wait 1", "tap " + Planet1 + "Btn_Planet", "wait 2.5", "screen");
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 11", screen);
            Assert.Equal("11", Goods.GasMileage.ToString());

            // No manager: nothing more comes in without a tap.
            Assert.Contains("Label_Crystal: 11", run.Do("wait 5", "screen"));

            // Planet 1 at level 50 yields 550 a collection: with 70 of mileage before, 620 make 6 gas at 100 each.
            Goods.Crystal = 100000;
            HoldUpgrade(run, 8);
            run.Do("wait 3");
            Goods.Crystal = 0;
            Goods.GasMileage = 70;
            Goods.GasCollect = 0;
            run.Do("tap " + Planet1 + "Btn_Planet", "wait 3.5");
            Assert.Equal("550", Goods.Crystal.ToString());
            Assert.Equal("6", Goods.GasCollect.ToString());
            Assert.Equal("20", Goods.GasMileage.ToString());

            // A table that gives no gas mileage (0): the collections go on and make no gas.
            typeof(DataManager).GetProperty("GasMileage").SetValue(DataManager.instance, new Mono.Math.BigInteger(0));
            run.Do("tap " + Planet1 + "Btn_Planet", "wait 3.5", "tap " + Planet1 + "Btn_Planet", "wait 3.5");
            Assert.Equal("1650", Goods.Crystal.ToString());
            Assert.Equal("6", Goods.GasCollect.ToString());
        }

        [Fact]
        public void A_locked_planet_unlocks_through_PopUnlock_and_refuses_without_crystals()
        {
            using var run = MainScreen();
            // Planet 2 costs 50: the no-goods popup shows instead of PopUnlock.
            string refused = run.Do("tap Galaxy_1/Planet_2/Btn_Planet", "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Crystal.", refused);
            Assert.DoesNotContain("Page_PopUnlock", refused);
            Assert.DoesNotContain("Page_PopNoGoodsResult", run.Do("wait 1", "screen"));

            string ask = run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "screen");
            Assert.Contains("Page_PopUnlock(Clone)/Label_Unlock/Label_text: Unlock Planet Ash?", ask);
            string result = run.Do("tap Page_PopUnlock(Clone)/Btn_Yes", "wait 1", "screen");
            Assert.Contains("Page_PopPlanetUnlockResult(Clone)/Label_Desc/Label_text: Aria can now be hired.", result);
            Assert.Contains(Console1 + "_Label_Lv/Label_text: Lv.1", result);
            Assert.DoesNotContain("Page_PopPlanetUnlockResult", run.Do("wait 2", "screen"));

            // PopUnlock checks the cost again on Yes: crystals spent meanwhile refuse it and nothing is paid.
            Goods.Crystal = 60;
            run.Do("tap Galaxy_1/Planet_2/Btn_Planet", "wait 0.5");
            Goods.Crystal = 40;
            string again = run.Do("tap Page_PopUnlock(Clone)/Btn_Yes", "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult", again);
            Assert.Contains("Galaxy_1/Planet_2/Form_PlanetConsoleOrigin(Clone)/_Label_Lv/Label_text: Locked", again);
            Assert.Equal("40", Goods.Crystal.ToString());

            // Paid and saved: a second start shows both planets open.
            Goods.Crystal = 50;
            run.Do("tap Galaxy_1/Planet_2/Btn_Planet", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3", "quit");
            run.Start();
            string restart = run.ToMainScreen();
            Assert.Contains("Galaxy_1/Planet_2/Form_PlanetConsoleOrigin(Clone)/_Label_Lv/Label_text: Lv.1", restart);
            Assert.Contains("Label_Crystal: 0", restart);
        }

        [Fact]
        public void Btn_Upgrade_raises_the_level_by_tap_and_hold_until_a_refusal()
        {
            using var run = MainScreen();
            UnlockPlanet1(run);
            Goods.Crystal = 15;
            string tap = run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "tap " + Upgrade1, "wait 0.5", "screen");
            Assert.Contains(Console1 + "_Label_Lv/Label_text: Lv.2", tap);
            Assert.Contains(Console1 + "_Label_UpgradeCost: 11", tap);
            Assert.Contains(Console1 + "_Label_CollectCost: 22", tap);
            Assert.Contains("Label_Crystal: 5", tap);

            // Too few crystals: the no-goods popup names the crystal, and no level.
            string poor = run.Do("tap " + Upgrade1, "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Crystal.", poor);
            Assert.Contains("Lv.2", poor);

            // A hold repeats until level 50, where a manager is needed; PopPlanetLvUpResult shows at 50.
            Goods.Crystal = 1000000;
            string hold = HoldUpgrade(run, 8);
            Assert.Contains(Console1 + "_Label_Lv/Label_text: Lv.50", hold);
            Assert.Contains("Page_PopPlanetLvUpResult(Clone)/Label_Level: 50", hold);
            run.Do("wait 2.5");
            Assert.Contains("Page_PopNoManagerUnlockResult(Clone)/_Label_Message/Label_text: Hire the manager first.",
                run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "tap " + Upgrade1, "wait 0.5", "screen"));

            // With a level 1 manager the cap is level 100.
            run.Do("wait 2");
            Planet(1).Manager.Unlock = true;
            // A hold released while it still upgrades saves once: a refused tap after it saves nothing.
            run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", $"hold {Upgrade1} 1");
            Goods.Crystal = 0;
            string game = System.IO.Path.Combine(run.DataDir, "Info04.bin");
            System.IO.File.SetLastWriteTimeUtc(game, new System.DateTime(2000, 1, 1));
            run.Do("tap " + Upgrade1, "wait 0.5");
            Assert.Equal(2000, System.IO.File.GetLastWriteTimeUtc(game).Year);
            Goods.Crystal = 1000000;
            string hundred = HoldUpgrade(run, 10);
            Assert.Contains("Lv.100", hundred);
            // Each full 100 levels add the start output times the level again: 10 x 100 x 2, +10% (Aria): 2.2 thousand.
            Assert.Contains(Console1 + "_Label_CollectCost: 2.2A", hundred);
            run.Do("wait 2.5");
            Assert.Contains("Page_PopNotManagerLevelResult(Clone)/_Label_Message/Label_text: The manager's level is too low.",
                run.Do("tap " + Upgrade1, "wait 0.5", "screen"));

            // At the planet's maximum level.
            run.Do("wait 2");
            Planet(1).MaxUpgradCount = 100;
            string max = run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "tap " + Upgrade1, "wait 0.5", "screen");
            Assert.Contains("Page_PopMaxLevelResult(Clone)/_Label_Message/Label_text: Maximum level reached.", max);

            // A maximum of 0 is no cap: the manager's level still holds it.
            run.Do("wait 2");
            Planet(1).MaxUpgradCount = 0;
            Assert.Contains("The manager's level is too low.", run.Do("tap " + Upgrade1, "wait 0.5", "screen"));
        }

        [Fact]
        public void Btn_Boost_pays_cubes_and_speeds_collection_for_its_time()
        {
            using var run = MainScreen();
            UnlockPlanet1(run);
            string poor = run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "tap " + Boost1, "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Cube.", poor);
            Assert.DoesNotContain("Page_PopBuy", poor);

            Goods.Cube = 25;
            run.Do("wait 3.5");
            string ask = run.Do("tap " + Planet1 + "Btn_Planet", "wait 0.5", "tap " + Boost1, "wait 0.5", "screen");
            Assert.Contains("Page_PopBuy(Clone)/Label_Desc/Label_text: Boost Planet Ash?", ask);
            string bought = run.Do("tap Page_PopBuy(Clone)/Btn_Yes", "wait 0.5", "screen");
            Assert.Contains("Page_Interface(Clone)/Label_Cube: 15", bought);
            Assert.Contains(Console1 + "_Label_Boostmmss: 10:00", bought);
            Assert.Equal(1.5f, (float)Planet(1).CollectTimeInterval, 2);

            // Already boosted: refused, nothing paid.
            run.Do("tap " + Boost1, "wait 0.5");
            Assert.Equal(15, (int)Goods.Cube);

            // A collection started now takes half the interval.
            Goods.Crystal = 0;
            run.Do("wait 3", "tap " + Planet1 + "Btn_Planet", "wait 1.7");
            Assert.Equal("11", Goods.Crystal.ToString());

            // After BoostSec (600) the boost ends.
            run.Do("wait 600");
            Assert.False(Planet(1).IsStore_PlanetBoost);
            Assert.Equal(3f, (float)Planet(1).CollectTimeInterval, 2);
        }

        [Fact]
        public void The_planet_button_opens_PopPlanetInfo_with_the_planets_values()
        {
            using var run = MainScreen();
            UnlockPlanet1(run);
            string info = run.Do("tap Page_Interface(Clone)/UIBtn_Planet", "wait 1", "screen");
            const string Row = "Page_PopPlanetInfo(Clone)/ListBox/_GridBox/Form_ListItem";
            Assert.Contains(Row + "0/Form_PlanetInfo/Label_Name/Label_text: Planet Ash", info);
            Assert.Contains(Row + "0/Form_PlanetInfo/Label_Lv: 1", info);
            Assert.Contains(Row + "0/Form_PlanetInfo/Label_Time: 00:00:03", info);
            Assert.Contains(Row + "0/Form_PlanetInfo/Label_UpgradeCost: 10", info);
            Assert.Contains(Row + "0/Form_PlanetInfo/Label_CollectCost: 11", info);
            Assert.Contains(Row + "1/Form_PlanetInfo/Label_Name/Label_text: Planet Brine", info);
            Assert.Contains(Row + "1/Form_PlanetInfo/Label_Lv: -", info);

            // The console opened meanwhile keeps counting down when the page closes, and opened again while it folds
            // back, it stays open.
            string countdown = run.Do("tap " + Planet1 + "Btn_Planet", "tap Page_PopClose(Clone)/Btn_Close", "wait 1.5", "screen");
            Assert.Contains(Console1 + "_Label_mmss: 00:01", countdown);
            run.Do("tap Page_Interface(Clone)/UIBtn_Planet", "wait 0.1", "tap " + Planet1 + "Btn_Planet", "wait 2");
            Assert.True(StandIn.Host.Find(Upgrade1).activeSelf);
        }

        [Fact]
        public void PopQuestInfo_raises_the_advantage_tier_when_the_level_allows()
        {
            using var run = MainScreen();
            UnlockPlanet1(run);
            const string Row = "Page_PopQuestInfo(Clone)/ListBox/_GridBox/Form_ListItem";
            string list = run.Do("tap Page_Interface(Clone)/UIBtn_Quest", "wait 1", "screen");
            Assert.Contains(Row + "0/_OriginForm/Label_Lv: 50", list);

            // Level 1: the planet's level is too low; planet 2 is locked.
            Assert.Contains("Page_PopMorePlanetLevelUpResult(Clone)/_Label_Message/Label_text: Raise the planet's level first.",
                run.Do("tap " + Row + "0/_OriginForm/Btn_Quest", "wait 0.5", "screen"));
            Assert.Contains("Page_PopOpendPlanetResult(Clone)/_Label_Message/Label_text: Unlock the planet first.",
                run.Do("wait 1", "tap " + Row + "1/_OriginForm/Btn_Quest", "wait 0.5", "screen"));
            Assert.Equal(0, Planet(1).AdvantageLevel);

            // Level 50 allows tier 1; the next tier needs level 100.
            run.Do("tap Page_PopClose(Clone)/Btn_Close", "wait 1");
            Goods.Crystal = 100000;
            HoldUpgrade(run, 8);
            string tier = run.Do("wait 3", "tap Page_Interface(Clone)/UIBtn_Quest", "wait 1", "tap " + Row + "0/_OriginForm/Btn_Quest", "wait 0.5", "screen");
            Assert.Equal(1, Planet(1).AdvantageLevel);
            Assert.Contains(Row + "0/_OriginForm/Label_Lv: 100", tier);
            Assert.Contains(Row + "0/_OriginForm/Label_Desc/Label_text: Output +200%", tier);
            run.Do("wait 1", "tap " + Row + "0/_OriginForm/Btn_Quest", "wait 0.5");
            Assert.Equal(1, Planet(1).AdvantageLevel);

            // The galaxy tabs: the second lists galaxy 2's planets.
            Assert.Contains(Row + "0/_OriginForm/Label_Name/Label_text: Planet Dune", run.Do("wait 1", "tap Tab_Galaxy2/Btn_Tab", "wait 0.5", "screen"));
        }

        [Fact]
        public void The_next_galaxy_button_unlocks_galaxy_two_and_the_minimap_moves_between_them()
        {
            using var run = MainScreen();
            // Planet 1 bought and tapped: tutorial step 2 turns the map's scrolling on. With one galaxy the minimap keeps
            // the map in view.
            UnlockPlanet1(run);
            run.Do("tap " + Planet1 + "Btn_Planet", "wait 3", "tap Page_Tutorial_002(Clone)/Btn_Close", "wait 1", "tap Btn_MoveGalaxy", "wait 1.5");
            Assert.Contains(Console1 + "_Label_Name", run.Do("tap List_Btns_0", "wait 0.5", "screen"));

            string poor = run.Do("tap Galaxy_1/UIBtn_NextGalaxy", "wait 0.5", "screen");
            Assert.Contains("Not enough Crystal.", poor);
            Assert.DoesNotContain("Page_PopUnlock", poor);
            Assert.DoesNotContain("Galaxy_2/Planet_4", poor);

            Goods.Crystal = 1500;
            string ask = run.Do("wait 1", "tap Galaxy_1/UIBtn_NextGalaxy", "wait 0.5", "screen");
            Assert.Contains("Page_PopUnlock(Clone)/Label_Unlock/Label_text: Unlock Galaxy Two?", ask);
            string result = run.Do("tap Page_PopUnlock(Clone)/Btn_Yes", "wait 0.5", "screen");
            Assert.Contains("Page_PopGalaxyUnlockResult", result);
            Assert.Contains("Label_Crystal: 500", result);
            Assert.Contains("Galaxy_2/Planet_4/Form_PlanetConsoleOrigin(Clone)/_Label_Name/Label_text: Planet Dune", result);
            Assert.Equal(2, MonoSingleton<DataManager>.instance.OpenGalaxy);
            string explored = run.Do("wait 2", "screen");
            Assert.DoesNotContain("Page_PopGalaxyUnlockResult", explored);
            Assert.False(StandIn.Host.Find("Galaxy_1/UIBtn_NextGalaxy").activeSelf);
            // The button's caption and price go with it.
            Assert.DoesNotContain("Label_NextGalaxy", explored);
            Assert.DoesNotContain("Label_GalacticExplorationCost", explored);

            // The minimap lists the open galaxies; its buttons move the map (galaxy 1 at the bottom, 2 above it).
            run.Do("tap Btn_MoveGalaxy", "wait 1.5");
            Assert.True(StandIn.Host.Find("List_Btns_1").activeInHierarchy);
            Assert.False(StandIn.Host.Find("List_Btns_2").activeSelf);
            MoveBetweenGalaxies(run);

            // Saved: a second start opens both galaxies (the second above the view until scrolled to), without the
            // next-galaxy button of the first.
            run.Do("quit");
            run.Start();
            run.ToMainScreen();
            Assert.Equal(2, MonoSingleton<DataManager>.instance.OpenGalaxy);
            Assert.True(DataManager.GalaxyData.Get_Galaxy(2).Unlock);
            Assert.Equal(2, StandIn.Host.Find("Page_Galaxy(Clone)/GalaxyList/_ScrollView/GridBox").GetComponent<UI_Script.Form_StackPanel>().NowFormCount);
            Assert.False(StandIn.Host.Find("Galaxy_1/UIBtn_NextGalaxy").activeSelf);
            run.Do("tap Btn_MoveGalaxy", "wait 1.5");
            MoveBetweenGalaxies(run);
        }

        /// <summary>The map's culling shows a galaxy's planets while it is in view.</summary>
        static void MoveBetweenGalaxies(GameRun run)
        {
            Assert.Contains("Galaxy_2/Planet_4/Form_PlanetConsoleOrigin(Clone)/_Label_Name", run.Do("tap List_Btns_1", "wait 0.5", "screen"));
            Assert.Contains(Console1 + "_Label_Name", run.Do("tap List_Btns_0", "wait 0.5", "screen"));
        }
    }
}
