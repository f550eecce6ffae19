using System;

namespace PM_Data
{
    /// <summary>
    /// 아이템의 CostumeType 관련 enum
    /// 아이템에서 정수로 저장되어 15개가 한계임!!, flag로 해야 함!!
    /// 2^15
    /// </summary>
    [Flags]
    public enum F_CostumeType : short
    {
        /// <summary>
        /// Backed by short, which has 15 usable positive bits.
        /// </summary>
        None = 0,

        Costume01 = 1 << 0,
        Costume02 = 1 << 1,
        Costume03 = 1 << 2,
        Costume04 = 1 << 3,
        Costume05 = 1 << 4,
        Costume06 = 1 << 5,
        Costume07 = 1 << 6,
        Costume08 = 1 << 7,
        Costume09 = 1 << 8,
        Costume10 = 1 << 9,
        Costume11 = 1 << 10,
        Costume12 = 1 << 11,
        Costume13 = 1 << 12,
        Costume14 = 1 << 13,
        Costume15 = 1 << 14,
        /// <summary>
        /// 32767 is bits 0 to 14 set, meaning every costume. A sixteenth flag (1 &lt;&lt; 15) would
        /// be negative in short and would not fit All.
        /// </summary>
        All = 32767
    }
}
