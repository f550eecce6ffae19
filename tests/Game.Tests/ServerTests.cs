/*
 * Runs DataManager's table download and login against the run's server and checks what they leave
 * in the data. Request starts a request on the game thread with a callback that only records the
 * result and code. It then advances the run in 0.2 s waits, at most 50 of them (10 s), until that
 * record is filled. The login test also round-trips an Ack_Login through Packer.
 */
using System;
using BriroDex;
using NetworkKit;
using Xunit;

namespace Game.Tests
{
    // DataManager's own requests against the server stand-in.
    public class ServerTests
    {
        static (Result, int) Request(GameRun run, Action<Action<Result, int>> request)
        {
            (Result, int)? answer = null;
            StandIn.Host.Invoke(() => request((result, code) => answer = (result, code)));
            for (int i = 0; i < 50 && answer == null; i++)
                run.Do("wait 0.2");
            Assert.True(answer.HasValue, "no answer");
            return answer.Value;
        }

        [Fact]
        public void Table_download_fills_the_planets_managers_and_galaxies()
        {
            using var run = new GameRun();
            run.Do("wait 1");
            Assert.Equal((Result.SUCCESS, 1), Request(run, DataManager.instance.Req_GameTable));
            StandIn.Host.Invoke(() =>
            {
                Assert.Equal(2, (int)DataManager.PlanetData.Get_Planet(4).Key_Galaxy);
                Assert.Equal("10000", DataManager.PlanetData.Get_Planet(6).UnlockCost.ToString());
                // Assert.Same: the manager links to the very planet object PlanetData holds, not
                // an equal copy.
                Assert.Same(DataManager.PlanetData.Get_Planet(3), DataManager.ManagerData.Get_Manager(3).Planet);
                Assert.NotNull(DataManager.ManagerData.Get_GlobalManager(10003));
                Assert.NotNull(DataManager.GalaxyData.Get_Galaxy(2));
                // The table has two galaxies, so a third is absent and comes back null.
                Assert.Null(DataManager.GalaxyData.Get_Galaxy(3));
            });
        }

        [Fact]
        public void Login_is_answered_with_a_user_code()
        {
            using var run = new GameRun();
            run.ToMainScreen();
            Assert.Equal((Result.SUCCESS, 1), Request(run, DataManager.UserData.Req_Login));
            StandIn.Host.Invoke(() =>
            {
                Assert.True(DataManager.UserData.UserInfo.IsLogined);
                Assert.False(string.IsNullOrEmpty(DataManager.UserData.UserInfo.UserCode));
            });

            // A reply packed as the server packs it reads back as DataManager reads it, also when its body is 255 or
            // 511 bytes long (the low byte of the length is the raw marker's).
            foreach (int length in new[] { 255, 511 })
            {
                var ack = new SR_Packet.Ack_Login() { Result = 1, Key_User = "" };
                // Measures the JSON with an empty Key_User, then fills Key_User with one 'a' per
                // missing character, so the body is exactly length long: if the empty ack
                // serialized to 30 characters, 225 'a's would make 255.
                ack.Key_User = new string('a', length - DataKit.SerializeIO.JsonSerialize(ack).Length);
                Assert.Equal(ack.Key_User, DataKit.Packer.UnPacking<SR_Packet.Ack_Login>(DataKit.Packer.Packing(ack)).Key_User);
            }
        }
    }
}
