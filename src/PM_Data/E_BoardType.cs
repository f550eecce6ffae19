/*
 * Byte-backed board categories for total touches, manager level and reset count, with zero meaning
 * none.
 */
namespace PM_Data
{
    public enum E_BoardType : byte
    {
        None = 0,

        TotalTouch = 1,

        ManagerLv = 2,

        ResetCount = 3,
    }
}
