using Xunit;

namespace Game.Tests
{
    // The manager jobs: hire a planet or global manager from PopManager, level one up, and the views of its notes,
    // help and unit info. Cubes have no free source here (gifts give 1-3 at a time and billing stays unpaid), and
    // the far levels need more crystal and gas than a short run collects, so some tests set goods or a level through
    // the game's own classes before the taps.
    public class ManagerTests
    {
        const string Pop = "Page_PopManager(Clone)/ListBox/_GridBox/";
        const string Aria = "Form_ListItem0/Form_Manager/";
        const string Bella = "Form_ListItem1/Form_Manager/";

        static PM_Data.User_Goods Goods => BriroDex.DataManager.UserData.UserInfo.UserGoods;

        /// <summary>From the start to the main screen with planet 1 (free) unlocked.</summary>
        static GameRun PlanetOneUnlocked()
        {
            var run = new GameRun();
            run.ToMainScreen();
            run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 1", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");
            return run;
        }

        /// <summary>Two collections by hand (11 crystal each), then Aria, planet 1's manager, is hired for 20 crystal.</summary>
        static GameRun AriaHired()
        {
            var run = PlanetOneUnlocked();
            run.Do("tap Galaxy_1/Planet_1/Btn_Planet", "wait 5", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 5",
                   "tap UIBtn_Manager", "wait 1", "tap " + Aria + "Btn_Contract", "wait 1", "tap UIBtn_Manager", "wait 1");
            return run;
        }

        static int Crystal(string screen)
        {
            const string key = "Page_Interface(Clone)/Label_Crystal: ";
            int at = screen.LastIndexOf(key) + key.Length;
            return int.Parse(screen.Substring(at, screen.IndexOf('\n', at) - at).Trim());
        }

        [Fact]
        public void Hire_a_planet_manager_for_crystal_and_its_planet_collects_by_itself()
        {
            using var run = PlanetOneUnlocked();
            string list = run.Do("tap UIBtn_Manager", "wait 1", "screen");
            Assert.Contains(Aria + "Label_Name/Label_text: Aria", list);
            Assert.Contains(Aria + "Label_Btn/Label_text: Hire", list);
            Assert.Contains(Aria + "Label_BtnCost: 20", list);
            Assert.Contains(Bella + "Label_Desc/Label_text: Unlock Planet Brine first.", list);

            // Too few crystals, then a manager whose planet is locked: both refused.
            string poor = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Crystal.", poor);
            Assert.DoesNotContain(Aria + "Label_Lv", poor);
            string locked = run.Do("tap " + Bella + "Btn_Contract", "wait 1", "screen");
            Assert.Contains("Page_PopOpendPlanetResult(Clone)/_Label_Message/Label_text: Unlock the planet first.", locked);
            Assert.DoesNotContain("Page_PopNoGoodsResult", locked); // the toast closed on its animation event

            string hired = run.Do("tap UIBtn_Manager", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 5", "tap Galaxy_1/Planet_1/Btn_Planet", "wait 5",
                                  "tap UIBtn_Manager", "wait 1", "tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 2", hired);
            Assert.Contains(Aria + "Label_Lv: 1 Lv", hired);
            Assert.Contains(Aria + "Label_Btn/Label_text: Level up", hired);
            Assert.Contains(Aria + "Label_Desc/Label_text: Crystal +10%.", hired);

            // No more taps on the planet: it collects by itself, and again after a second start.
            string later = run.Do("tap UIBtn_Manager", "wait 10", "screen");
            Assert.True(Crystal(later) >= 2 + 3 * 11, later);
            run.Do("quit");
            run.Start();
            int first = Crystal(run.ToMainScreen());
            Assert.True(Crystal(run.Do("wait 10", "screen")) >= first + 3 * 11);
        }

        [Fact]
        public void Hire_global_managers_for_cubes_and_the_planets_show_their_effect()
        {
            using var run = PlanetOneUnlocked();
            string before = run.Do("tap UIBtn_Planet", "wait 1", "screen");
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_Time: 00:00:03", before);
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectMultiply: 10", before);
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectCost: 11", before);

            Goods.Set_AddCube(20);
            string globals = run.Do("tap UIBtn_Manager", "wait 1", "tap Tab_Global/Btn_Tab", "wait 1", "screen");
            Assert.Contains(Aria + "Label_Name/Label_text: Chrono", globals);
            Assert.Contains(Aria + "Label_BtnCost: 10", globals);
            // Chrono cuts the collection time, Prism adds crystal; then no cubes are left for Vapor.
            string hired = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "tap " + Bella + "Btn_Contract", "wait 1",
                                  "tap Form_ListItem2/Form_Manager/Btn_Contract", "wait 1", "screen");
            Assert.Contains("Page_Interface(Clone)/Label_Cube: 0", hired);
            Assert.Contains(Aria + "Label_Desc/Label_text: All planets collect 5% faster.", hired);
            Assert.Contains(Bella + "Label_Desc/Label_text: Crystal +105% on all planets.", hired);
            Assert.Contains("Form_ListItem2/Form_Manager/Label_Btn/Label_text: Hire", hired);
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Cube.", hired);

            string after = run.Do("tap UIBtn_Planet", "wait 1", "screen");
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_Time: 00:00:02", after);
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectMultiply: 115", after);
            // Prism's +105% on planet 1's 10 a level (with Aria's +10%): 21 a collection.
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectCost: 21", after);

            // A second start reads the hired globals back and applies them again.
            run.Do("quit");
            run.Start();
            run.ToMainScreen();
            string again = run.Do("tap UIBtn_Planet", "wait 1", "screen");
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_Time: 00:00:02", again);
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectMultiply: 115", again);
        }

        [Fact]
        public void Level_up_a_manager_for_crystal_raises_the_planet_output()
        {
            using var run = AriaHired();
            string list = run.Do("wait 10", "tap UIBtn_Manager", "wait 1", "screen");
            Assert.Contains(Aria + "Label_BtnCost: 20", list);   // level 1 costs the base
            int crystal = Crystal(list);

            string up = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains(Aria + "Label_Lv: 2 Lv", up);
            Assert.Contains(Aria + "Label_Desc/Label_text: Crystal +15%, a steady worker.", up);
            Assert.Contains(Aria + "Label_BtnCost: 24", up);
            Assert.True(Crystal(up) < crystal);
            Assert.Contains("Form_ListItem0/Form_PlanetInfo/Label_CollectMultiply: 15", run.Do("tap UIBtn_Planet", "wait 1", "screen"));
        }

        [Fact]
        public void Level_up_costs_gas_at_5_and_the_max_level_is_refused()
        {
            using var run = AriaHired();
            var aria = BriroDex.DataManager.ManagerData.Get_Manager(1);
            aria.ManagerLevel = 4;
            Goods.Crystal = new Mono.Math.BigInteger(1000000);
            run.Do("tap UIBtn_Manager", "wait 1", "tap " + Aria + "Btn_Contract", "wait 1");
            Assert.Equal(5, aria.ManagerLevel);
            Assert.Equal(PM_Data.E_CostType.Gas, aria.LevelUpCostType);

            // Level 5 costs 5 gas, which the crystal cannot pay.
            string noGas = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains(Aria + "Label_BtnCost: 5", noGas);
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Gas.", noGas);
            Assert.Equal(5, aria.ManagerLevel);

            Goods.Gas = new Mono.Math.BigInteger(5);
            string six = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains(Aria + "Label_Lv: 6 Lv", six);
            Assert.Contains(Aria + "Label_Desc/Label_text: Crystal +35%, collects every second.", six);
            Assert.Contains("Page_Interface(Clone)/Label_Gas: 0", six);
            Assert.Equal(PM_Data.E_CostType.Crystal, aria.LevelUpCostType);
            // Above level 5 the planet collects every second.
            Assert.Equal(1f, (float)aria.Planet.CollectTimeInterval);

            aria.ManagerLevel = 19;
            run.Do("tap UIBtn_Manager", "wait 1", "tap UIBtn_Manager", "wait 1", "tap " + Aria + "Btn_Contract", "wait 1");
            string max = run.Do("tap " + Aria + "Btn_Contract", "wait 1", "screen");
            Assert.Contains(Aria + "Label_Lv: Max Lv", max);
            Assert.Contains(Aria + "Label_Btn/Label_text: Max level", max);
            Assert.Contains(Aria + "Label_BtnCost: -", max);
            Assert.Contains("Page_PopMaxLevelResult(Clone)/_Label_Message/Label_text: Maximum level reached.", max);
            Assert.Equal(20, aria.ManagerLevel);
        }

        [Fact]
        public void Manager_notes_by_desirability_help_and_unit_info_show_their_texts()
        {
            using var run = AriaHired();
            string note = run.Do("tap UIBtn_Manager", "wait 1", "tap " + Aria + "Btn_Note", "wait 1", "screen");
            Assert.Contains("Page_PopNote(Clone)/Label_Note/Label_text: We have just met.", note);
            // Desirability 4 (level 1): the second note is still locked.
            Assert.Contains("error: 'Tab_Note2/Btn_Tab' is not active", run.Do("tap Tab_Note2/Btn_Tab"));

            // Level 9 gives 9 x 4 = 36 desirability, past 33: the second note opens.
            BriroDex.DataManager.ManagerData.Get_Manager(1).ManagerLevel = 9;
            string second = run.Do("tap Page_PopNote(Clone)/Btn_Close", "tap " + Aria + "Btn_Note", "wait 1", "tap Tab_Note2/Btn_Tab", "wait 1", "screen");
            Assert.Contains("Page_PopNote(Clone)/Label_Note/Label_text: We work well together.", second);
            Assert.Contains("error: 'Tab_Note3/Btn_Tab' is not active", run.Do("tap Tab_Note3/Btn_Tab"));

            string help = run.Do("tap Page_PopNote(Clone)/Btn_Close", "tap Page_PopManager(Clone)/Btn_Help", "wait 1", "screen");
            Assert.Contains("Page_PopHelp(Clone)/Content_Manager/Label_text: Managers collect crystal from their planet by themselves.", help);

            Assert.Contains("Page_PopUnitInfo(Clone)", run.Do("tap Page_PopHelp(Clone)/Btn_Close", "tap Btn_UnitTable", "wait 1", "screen"));
            Assert.DoesNotContain("Page_PopUnitInfo(Clone)", run.Do("tap Btn_UnitTable", "wait 1", "screen"));
        }
    }
}
