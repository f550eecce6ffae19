/*
 * Checks the values that Data_Planet and Data_Manager derive from hand-built table rows.
 * PlanetWithManager loads a Packet_Planet and a Packet_Manager into their Data objects. Each gets
 * a lookup lambda that ignores the key and returns the one parent, so the manager belongs to the
 * planet and the planet to an empty galaxy. The planet test sets levels and reads the upgrade cost
 * and crystal output. The manager test walks the levels for cost type and amount.
 */
using PM_Data;
using Xunit;

namespace Game.Tests
{
    // 001's own rules that the planet and manager jobs rest on.
    public class DataRulesTests
    {
        static Packet_Planet PlanetRow() => new Packet_Planet
        {
            IDX = 1, Key_Galaxy = 1, Key_TextName = 1, Tag_ResPlanet = "planet01",
            UnlockCost = "0", UpgradeCost = "1000", UpgradeCostPercent = 1.07f,
            CollectTimeInterval = 3, UpgradeDownInterval = 0.001f, CollectCrystal = "10",
            BoostCube = 10, BoostValue = 0.5f, BoostSec = 600, MaxUpgradCount = 1000,
        };

        static Packet_Manager ManagerRow() => new Packet_Manager
        {
            IDX = 1, Key_Planet = 1, CostType = E_CostType.Crystal, UnlockCost = "100",
            Level01UpCost_Cry = "100", Level05UpCost_Gas = "5", Level06UpCost_Cry = "600",
            Level10UpCost_Gas = "10", Level11UpCost_Cry = "1100", Level15UpCost_Gas = "15",
            Level16UpCost_Cry = "1600", CostPercent = 1.2f, MaxLevel = 20, SkillBase = 0.1f, SkillPercent = 0.05f,
        };

        static (Data_Planet, Data_Manager) PlanetWithManager()
        {
            var galaxy = new Data_Galaxy();
            var planet = new Data_Planet();
            // Any galaxy key resolves to this one empty galaxy.
            planet.Set_Packet_Planet(PlanetRow(), key => galaxy);
            var manager = new Data_Manager();
            // Key_Planet 1 resolves to the planet above, so the manager's SkillBase 0.1 shows up
            // in the planet's expected output at 374.
            manager.Set_Packet_Manager(ManagerRow(), key => planet);
            return (planet, manager);
        }

        [Fact]
        public void Planet_cost_and_output_rise_with_its_level()
        {
            var (planet, _) = PlanetWithManager();
            // The planet is unlocked first, so the level and output checks below run on an
            // unlocked planet.
            planet.Unlock = true;

            planet.PlanetLevel = 1;
            Assert.Equal("1070", planet.UpgradeCost.ToString());   // 1000 x 1.07
            Assert.Equal("11", planet.CollectCrystal.ToString());  // 10 x level 1 x (1 + skill base 0.1)

            planet.PlanetLevel = 2;
            Assert.Equal("1144", planet.UpgradeCost.ToString());   // 1000 x 1.07^2, truncated
            Assert.Equal("22", planet.CollectCrystal.ToString());

            planet.PlanetLevel = 5000;                             // clamped to MaxUpgradCount
            Assert.Equal(1000, planet.PlanetLevel);
        }

        [Fact]
        public void Manager_level_up_cost_switches_to_gas_at_5_10_15_up_to_max_level()
        {
            var (_, manager) = PlanetWithManager();
            manager.Reset();
            Assert.Equal(E_CostType.Crystal, manager.LevelUpCostType);
            Assert.Equal("100", manager.LevelUpCost.ToString());   // the base, as at 6

            var gas = new System.Collections.Generic.Dictionary<int, string> { { 5, "5" }, { 10, "10" }, { 15, "15" } };
            // Covers every level up to MaxLevel 20. Gas levels are checked for both type and
            // amount, but the others only for type.
            for (int level = 2; level <= 20; level++)
            {
                manager.ManagerLevel = level;
                if (gas.TryGetValue(level, out var cost))
                {
                    Assert.Equal(E_CostType.Gas, manager.LevelUpCostType);
                    Assert.Equal(cost, manager.LevelUpCost.ToString());
                }
                else
                    Assert.Equal(E_CostType.Crystal, manager.LevelUpCostType);
            }
            // 600 is Level06UpCost_Cry itself, with no CostPercent 1.2 applied at the start of a
            // tier.
            manager.ManagerLevel = 6;
            Assert.Equal("600", manager.LevelUpCost.ToString());   // first level of the second tier

            // 25 is above MaxLevel 20, so the level reads back as 20.
            manager.ManagerLevel = 25;
            Assert.Equal(20, manager.ManagerLevel);
        }
    }
}
