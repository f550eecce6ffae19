/*
 * Plain record pairing a planet's data with a level and a clear flag.
 */
namespace PM_Data
{
    public class Achievement
    {
        public Data_Planet PlanetData;
        public int Level;
        public bool IsClear;
    }

}
