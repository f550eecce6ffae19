/*
 * Checks that goods, planets and managers saved through DataManager come back after a restart, and
 * that a goods file which fails to decrypt loads as no save; game state is changed and read only
 * inside StandIn.Host.Invoke.
 */
using BriroDex;
using Xunit;

namespace Game.Tests
{
    // The saves: DataManager's own save calls write through DataIO, Packer and AES256, and its load calls read back.
    public class SaveTests
    {
        [Fact]
        public void Goods_planets_and_managers_saved_are_loaded_on_the_next_start()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            StandIn.Host.Invoke(() =>
            {
                DataManager.UserData.UserInfo.UserGoods.Crystal = 5000;
                Assert.True(DataManager.PlanetData.Set_BuyPlanet(1));        // free; saves the goods and planets
                DataManager.PlanetData.Get_Planet(1).PlanetLevel = 7;
                Assert.True(DataManager.ManagerData.Set_EmployManager(1));   // 20 crystals
                DataManager.UserData.Save_GoodsData();
                DataManager.UserData.Save_GameData();
            });

            run.Start();
            string main = run.ToMainScreen();
            // 5000 crystals less the 20 paid for manager 1 leaves 4,980, so the free planet cost
            // nothing and the saved goods are the ones loaded.
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 4,980", main);
            StandIn.Host.Invoke(() =>
            {
                Assert.True(DataManager.PlanetData.Get_Planet(1).Unlock);
                Assert.Equal(7, DataManager.PlanetData.Get_Planet(1).PlanetLevel);
                Assert.True(DataManager.ManagerData.Get_Manager(1).Unlock);
                // Planet 2 was never bought, so the load unlocks only what was saved.
                Assert.False(DataManager.PlanetData.Get_Planet(2).Unlock);
            });
        }

        [Fact]
        public void A_save_that_fails_to_decrypt_loads_as_no_save()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            StandIn.Host.Invoke(() =>
            {
                // Valid framing, but not this key's ciphertext.
                DataKit.DataIO.SaveBinaryData("Info02.bin", DataKit.Packer.Packing(new PM_Data.Packet_User_Goods()));
                DataManager.UserData.UserInfo.UserGoods.Crystal = 77;
                // Loading still answers true and keeps the 77 already in memory, so a file that
                // does not decrypt neither fails the load nor overwrites the goods.
                Assert.True(DataManager.UserData.Load_GoodsData());
                Assert.Equal("77", DataManager.UserData.UserInfo.UserGoods.Crystal.ToString());
            });
        }
    }
}
