/*
 * Byte-backed goods codes with gaps: 4 and 6 through 9 are unassigned, and Cristal and Gas sit at
 * 10 and 11.
 */
using SR_Packet;

namespace PM_Data
{
    public enum E_GoodsType : byte
    {
        None = 0,

        CollectBoost = 1,

        NowCollect = 2,

        Cube = 3,

        TotalPlanetBoost = 5,

        Cristal = 10,
        Gas = 11,
    }
}
