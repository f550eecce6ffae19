/*
 * Shared numeric constants: frame-rate bounds, minimum timing values, a precision factor, a cube
 * cap of 99999, a wormhole scale and a manager skill level.
 */
namespace PM_Data
{
    public static class G_ConstValue
    {
        /// <summary>
        /// FPS_Max and FPS_Min are the two frame-rate bounds, 60 and 40.
        /// </summary>
        public const int FPS_Max = 60;
        public const int FPS_Min = 40;

        public const float MinTimeSec = 1f;
        public const float MinTimeMultiple = 200f;

        public const float MinGuageAniSec = 1f;

        public const int Precision = 1000;

        public const int MaxCube = 99999;

        public const float WormHoleScale = 0.3f;

        public const int Manager_Skill_Lv15 = 15;

        public const int OneSecTick = 10000000; // C#의 Tick 체계는 1000만분의 1초 단위이다. https://msdn.microsoft.com/ko-kr/library/system.datetime.ticks(v=vs.110).aspx
    }
}
