/*
 * Follows a fresh run from start to main screen: eight seconds reach the title page, and a tap on
 * Btn_Title shows the main pages, zero crystals and cubes, and the costs of galaxy 1's first three
 * planets.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void Intro_logo_and_title_lead_to_the_main_screen()
        {
            using var run = new GameRun();
            string title = run.Do("wait 8", "screen");
            Assert.Contains("Page_Title", title);

            string main = run.Do("tap Btn_Title", "wait 2", "screen");
            foreach (string page in new[] { "Page_Icons", "Page_BuffIcons", "Page_Interface", "Page_Galaxy", "Page_Tutorial_000" })
                Assert.Contains(page, main);
            Assert.DoesNotContain("Page_Title", main);
            // A new user starts with no goods.
            Assert.Contains("Page_Interface(Clone)/Label_Crystal: 0", main);
            Assert.Contains("Page_Interface(Clone)/Label_Cube: 0", main);
            // The planets of galaxy 1 come from the downloaded table; planet 1 is free to unlock.
            Assert.Contains("Galaxy_1/Planet_1/Label_Cost: 0", main);
            Assert.Contains("Galaxy_1/Planet_2/Label_Cost: 50", main);
            Assert.Contains("Galaxy_1/Planet_3/Label_Cost: 200", main);
        }
    }
}
