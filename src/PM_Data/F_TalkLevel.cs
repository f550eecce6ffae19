/*
 * Flag set of four talk levels with one bit each, so levels combine with bitwise OR. Their names
 * mirror the bands in TalkValue.
 */
using System;

namespace PM_Data
{
    [Flags]
    public enum F_TalkLevel : byte
    {
        None = 0,

        Normal = 1 << 0,

        LittleGood = 1 << 1,

        Fine = 1 << 2,

        Trippy = 1 << 3,
    }
}
