// Stand-in for UnityEngine.Time: the virtual clock. Time.time is the game time of the current frame, advanced
// only by the host loop (30 frames per second of game time), so idle timers can be fast-forwarded.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)StandIn.Host.Now; } }
    }
}
