/*
 * Tests the store popup, the buys behind its rows, real-money cube packs and the two resets,
 * partly through screen commands on run and partly through direct calls on DataManager.StoreData
 * and the goods. Row and Tap build screen paths for list row N, and Give adds goods straight to
 * the save. The worked costs below follow from what was given and what the labels read after each
 * buy.
 */
using BriroDex;
using PM_Data;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // The store, real-money cubes and the reset. A new save has no goods, so a test hands them over through the
    // save's own goods before the buy it runs.
    public class StoreTests
    {
        /// <summary>
        /// Row + N + "/" addresses list item N, so a missing Row + "1/" means the tab lists a
        /// single item.
        /// </summary>
        const string Row = "Page_PopStore(Clone)/ListBox/GridBox/Form_ListItem";

        /// <summary>
        /// It is expression-bodied, so each use reads the save's current goods object.
        /// </summary>
        static User_Goods Goods => DataManager.UserData.UserInfo.UserGoods;

        static void Give(int cube = 0, int gas = 0, int crystal = 0, int gasCollect = 0)
        {
            // Cubes go through Set_AddCube, which caps the total at 99999 (100 + 99900 shows
            // 99,999 in the pack test); the other goods are added directly.
            Goods.Set_AddCube(cube);
            Goods.Gas += gas;
            Goods.Crystal += crystal;
            Goods.GasCollect += gasCollect;
        }

        /// <summary>
        /// Tap(1) gives "tap Form_ListItem1/Store_Form/Btn_Contract", the buy button of row 1.
        /// </summary>
        static string Tap(int item) => "tap Form_ListItem" + item + "/Store_Form/Btn_Contract";

        [Fact]
        public void Store_button_and_interface_buttons_open_the_store_on_their_tabs()
        {
            using var run = new GameRun();
            run.ToMainScreen();

            string packs = run.Do("tap UIBtn_Store", "wait 1", "screen");
            Assert.Contains("Page_PopStore(Clone)", packs);
            Assert.Contains(Row + "0/Store_Form/Label_Name/Label_text: 100 Cubes", packs);
            Assert.Contains(Row + "0/Store_Form/Label_BtnCost: 1200", packs);
            Assert.DoesNotContain(Row + "1/", packs);

            string cube = run.Do("tap Tab_2/Btn_Tab", "wait 1", "screen");
            Assert.Contains(Row + "0/Store_Form/Label_Name/Label_text: Premium Resource", cube);
            Assert.Contains(Row + "1/Store_Form/Label_Name/Label_text: Time Warp", cube);
            Assert.Contains(Row + "2/Store_Form/Label_Name/Label_text: Wormhole I", cube);

            string gas = run.Do("tap Tab_3/Btn_Tab", "wait 1", "screen");
            Assert.Contains(Row + "0/Store_Form/Label_Name/Label_text: Planet Farm", gas);
            Assert.Contains(Row + "2/Store_Form/Label_Name/Label_text: Cargo Reform", gas);
            Assert.DoesNotContain(Row + "3/", gas);

            string reset = run.Do("tap Btn_GasReset", "wait 1", "screen");
            Assert.Contains(Row + "0/Store_Form/Label_Name/Label_text: Big Bang", reset);
            Assert.Contains(Row + "1/Store_Form/Label_Name/Label_text: Gas Harvest", reset);
            // The free Big Bang shows no price; the gas harvest its 10 cubes.
            Assert.DoesNotContain(Row + "0/Store_Form/Label_BtnCost", reset);
            Assert.Contains(Row + "1/Store_Form/Label_BtnCost: 10", reset);
            Assert.Contains("Page_PopStore(Clone)/Label_RestCost: 0", reset);

            string back = run.Do("tap Btn_CubeStore", "wait 1", "screen");
            Assert.Contains(Row + "0/Store_Form/Label_Name/Label_text: 100 Cubes", back);
            Assert.DoesNotContain(Row + "1/", back);
        }

        [Fact]
        public void A_row_opens_PopBuy_and_Yes_buys_it_with_cube_or_gas()
        {
            using var run = new GameRun();
            run.ToMainScreen();

            string poor = run.Do("tap UIBtn_Store", "tap Tab_2/Btn_Tab", "wait 1", Tap(0), "wait 0.5", "screen");
            Assert.Contains("Page_PopNoGoodsResult(Clone)/_Label_Message/Label_text: Not enough Cube.", poor);
            Assert.DoesNotContain("Page_PopBuy(Clone)", poor);

            Give(cube: 25, gas: 15);
            string ask = run.Do("wait 2", Tap(0), "wait 0.5", "screen");
            Assert.Contains("Page_PopBuy(Clone)/Label_Desc/Label_text: Buy Premium Resource?", ask);

            string bought = run.Do("tap Page_PopBuy(Clone)/Btn_Yes", "wait 0.5", "screen");
            Assert.DoesNotContain("Page_PopBuy(Clone)", bought);
            // 25 cubes less the premium resource's 10 leaves 15.
            Assert.Contains("Page_Interface(Clone)/Label_Cube: 15", bought);
            // The premium resource runs for its hour, shown on the buff icons.
            Assert.Contains("Page_BuffIcons(Clone)/Label_HighmineralRemainingTime: 01:00:00", bought);

            // Bought once, it is not ready again until its hour is over.
            string again = run.Do(Tap(0), "wait 0.5", "screen");
            Assert.Contains("Page_PopPurchasedItemResult(Clone)/_Label_Message/Label_text: Already purchased.", again);
            Assert.DoesNotContain("Page_PopBuy(Clone)", again);

            string farm = run.Do("wait 2", "tap Tab_3/Btn_Tab", "wait 1", Tap(0), "wait 0.5", "tap Page_PopBuy(Clone)/Btn_Yes", "wait 0.5", "screen");
            // 15 gas less Planet Farm's 10 leaves 5, and Planet Farm's flag is IsStore_50001.
            Assert.Contains("Page_Interface(Clone)/Label_Gas: 5", farm);
            Assert.True(DataManager.UserData.UserInfo.UserStore.IsStore_50001);
        }

        [Fact]
        public void Each_buy_path_takes_effect_and_refuses_a_shortfall_or_an_item_not_ready()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            IStore store = DataManager.StoreData;
            // Buy reads the callback's result right after Buy_Item returns, so .Value throws
            // unless Buy_Item has called back by then.
            bool Buy(Data_Store item) { bool? result = null; store.Buy_Item(item, r => result = r); return result.Value; }

            Data_Store warp = store.Get_Store(30001, E_CostType.Cube);
            Data_Store worm = store.Get_Store(40001, E_CostType.Cube);
            // Items are found by id and cost type: 30001 is the time warp, 40001 galaxy 2's
            // wormhole, 60001 gas mining and 70001 cargo reform.
            Data_Store mining = store.Get_Store(60001, E_CostType.Gas), cargo = store.Get_Store(70001, E_CostType.Gas);

            // Too few goods: nothing is paid, nothing is given.
            Give(cube: 9);
            Assert.False(Buy(warp));
            // 9 cubes are refused and stay 9, so the time warp costs more than 9; the one cube
            // given below makes 10, and the buy then leaves 0.
            Assert.Equal(9, (int)Goods.Cube);

            // Time warp pays cubes and gives the unlocked planets' output of its 3600 s (planet 1: every 3 s).
            Assert.True(DataManager.PlanetData.Set_BuyPlanet(1));
            Give(cube: 1);
            Assert.True(Buy(warp));
            // Planet 1 yields every 3 s, so the 3600 s warp gives 3600 / 3 = 1200 collections; the
            // crystals started at 0 because planet 1 was free.
            Assert.Equal((DataManager.PlanetData.Get_Planet(1).CollectCrystal * 1200).ToString(), Goods.Crystal.ToString());
            // The warp is still ready after a buy, unlike the wormhole and the gas items below.
            Assert.True(store.Get_StoreReady(warp));

            // Galaxy 2's wormhole is refused while the galaxy is locked, then bought once and its hour shown.
            Give(cube: 20, gas: 20);
            Assert.False(Buy(worm));
            Assert.True(DataManager.GalaxyData.Set_GalaxyOpen(2));
            Assert.True(Buy(worm));
            Assert.False(store.Get_StoreReady(worm));
            Assert.False(Buy(worm));
            // 20 cubes less the wormhole leaves 0, so the wormhole costs 20 and the refused buys
            // took nothing.
            Assert.Equal(0, (int)Goods.Cube);
            // After two seconds the hour has dropped below 01:00:00, so only the prefix 00:59:5 is
            // fixed.
            Assert.Contains("Page_BuffIcons(Clone)/Label_WormHole02RemainingTime: 00:59:5", run.Do("wait 2", "screen"));

            // Gas mining and cargo reform pay gas and set their flags.
            Assert.True(Buy(mining));
            Assert.True(Buy(cargo));
            Assert.True(DataManager.UserData.UserInfo.UserStore.IsStore_60001);
            Assert.False(store.Get_StoreReady(mining));
            Assert.False(store.Get_StoreReady(cargo));
            // The 20 gas given above pays for both buys; mining and cargo together take all of it.
            Assert.Equal("0", Goods.Gas.ToString());
            // Planet Farm (50001) is refused with the gas at 0.
            Assert.False(Buy(store.Get_Store(50001, E_CostType.Gas)));
        }

        [Fact]
        public void A_cube_pack_goes_to_billing_and_only_a_paid_and_verified_purchase_adds_cubes()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            // Both billing switches are static, so finally clears them whatever the asserts do,
            // before the restart below.
            try
            {
                string unpaid = run.Do("tap Btn_CubeStore", "wait 1", Tap(0), "wait 1", "screen");
                // Billing starts for cube_100 but, unpaid by default, adds nothing.
                Assert.Contains("[UnityPurchasing] InitiatePurchase cube_100: unpaid", unpaid);
                Assert.Contains("Page_Interface(Clone)/Label_Cube: 0", unpaid);

                // Billing pays, but the server's verification answers unpaid: nothing is added.
                UnityPurchasing.StandInPays = true;
                string refused = run.Do(Tap(0), "wait 1", "screen");
                Assert.Contains("[UnityPurchasing] InitiatePurchase cube_100: paid", refused);
                Assert.Contains("Page_Interface(Clone)/Label_Cube: 0", refused);

                // The 100 cubes are added only when billing pays and the server's check also
                // answers paid.
                GameServer.Server.PurchasePaid = true;
                string paid = run.Do(Tap(0), "wait 1", "screen");
                Assert.Contains("Page_Interface(Clone)/Label_Cube: 100", paid);
                // Label_Point rises by the same 100.
                Assert.Contains("Page_Interface(Clone)/Label_Point: 100", paid);

                // Past the 99999 cap the pack is refused before billing.
                Goods.Set_AddCube(99900);
                // 100 + 99900 is capped at 99999, so the label reads 99,999 and the pack tap
                // starts no billing.
                string capped = run.Do(Tap(0), "wait 1", "screen");
                Assert.DoesNotContain("InitiatePurchase", capped);
                Assert.Contains("Page_Interface(Clone)/Label_Cube: 99,999", capped);
            }
            finally
            {
                UnityPurchasing.StandInPays = false;
                GameServer.Server.PurchasePaid = false;
            }

            // The paid cubes were saved: a second start reads them back.
            run.Start();
            // Point reads 100 after the restart, so the paid purchase was saved.
            Assert.Contains("Page_Interface(Clone)/Label_Point: 100", run.ToMainScreen());
        }

        [Fact]
        public void The_reset_tab_runs_the_big_bang_and_the_gas_harvest_once_two_galaxies_are_open()
        {
            using var run = new GameRun();
            run.ToMainScreen();

            string refused = run.Do("tap Btn_GasReset", "wait 1", Tap(0), "wait 0.5", "screen");
            Assert.Contains("Page_PopNoReset(Clone)/_Label_Message/Label_text: Open a second galaxy to reset.", refused);
            Assert.DoesNotContain("Page_PopReset(Clone)", refused);

            Assert.True(DataManager.PlanetData.Set_BuyPlanet(1));
            // 3 gas is on hand and 7 collected; after the Big Bang the gas reads 7, so the
            // collected amount replaces the 3 rather than adding to it.
            Give(crystal: 1000000, gas: 3, gasCollect: 7);
            Assert.True(DataManager.GalaxyData.Set_GalaxyOpen(2));
            string ask = run.Do("wait 2", Tap(0), "wait 0.5", "screen");
            Assert.Contains("Page_PopReset(Clone)/Label_Subject/Label_text: Big Bang", ask);

            // The full reset: planets, galaxies and goods start over; the collected gas becomes the gas balance.
            string bigBang = run.Do("tap Page_PopReset(Clone)/Btn_Yes", "wait 1", "screen");
            Assert.Contains("Page_PopResetEffect(Clone)", bigBang);
            Assert.False(DataManager.PlanetData.Get_Planet(1).Unlock);
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 0", bigBang);
            Assert.Contains("Page_Interface(Clone)/Label_Gas: 7", bigBang);
            // OpenGalaxy falls back to 1, and ResetCount counts each reset, the Big Bang included.
            Assert.Equal(1, DataManager.GalaxyData.OpenGalaxy);
            Assert.Equal(1, (int)DataManager.UserData.UserInfo.UserStore.ResetCount);
            string after = run.Do("wait 3", "screen");
            Assert.DoesNotContain("Page_PopResetEffect(Clone)", after);
            // Galaxy 1 stays on the map; the others leave it.
            Assert.Contains("Galaxy_1/Planet_1/Label_Cost: 0", after);
            Assert.Contains("Galaxy_1/UIBtn_NextGalaxy/Label_NextGalaxy/Label_text: Explore the next galaxy", after);
            Assert.Contains("Galaxy_1/UIBtn_NextGalaxy/Label_GalacticExplorationCost: 1.0A", after);

            // The gas harvest costs cubes and moves the collected gas to the balance.
            Give(crystal: 1000000, cube: 10, gasCollect: 5);
            // Taps the next-galaxy button and confirms its unlock popup, bringing galaxy 2 back
            // onto the map.
            run.Do("tap Galaxy_1/UIBtn_NextGalaxy", "wait 0.5", "tap Page_PopUnlock(Clone)/Btn_Yes", "wait 3");
            // Galaxy 2, the last, is on the map again and still offers no next galaxy.
            Assert.Null(StandIn.Host.Find("Galaxy_2/UIBtn_NextGalaxy"));
            string ask2 = run.Do("tap Btn_GasReset", "wait 1", Tap(1), "wait 0.5", "screen");
            Assert.Contains("Page_PopReset(Clone)/Label_Subject/Label_text: Gas Harvest", ask2);
            string harvest = run.Do("tap Page_PopReset(Clone)/Btn_Yes", "wait 1", "screen");
            // 7 gas plus the 5 collected makes 12, and the 10 cubes given pay for the harvest,
            // leaving 0.
            Assert.Contains("Page_Interface(Clone)/Label_Gas: 12", harvest);
            Assert.Contains("Page_Interface(Clone)/Label_Cube: 0", harvest);
            Assert.Equal("0", Goods.GasCollect.ToString());
            // The harvest counts as the second reset.
            Assert.Equal(2, (int)DataManager.UserData.UserInfo.UserStore.ResetCount);
        }
    }
}
