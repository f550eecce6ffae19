// Stand-in for UnityEngine.Random: seeded (StandIn.Settings.Seed, re-seeded by Host.Reset) so runs repeat.
// Range(float, float) includes both ends; Range(int, int) excludes max, as in Unity.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object s_Lock = new object();
        private static System.Random s_Random = new System.Random(StandIn.Settings.Seed);

        internal static void Reseed(int seed)
        {
            lock (s_Lock)
                s_Random = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            double t;
            lock (s_Lock)
                t = s_Random.NextDouble();
            return (float)(min + (max - min) * t);
        }

        /// <summary>min..max-1; min when max == min; for max &lt; min, a value in max+1..min.</summary>
        public static int Range(int min, int max)
        {
            lock (s_Lock)
            {
                if (max > min)
                    return min + s_Random.Next(max - min);
                if (max < min)
                    return min - s_Random.Next(min - max);
                return min;
            }
        }
    }
}
