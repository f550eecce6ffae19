using static PM_Data.TalkValue;

namespace PM_Data
{
    public enum E_TalkType : byte
    {
        /// <summary>
        /// The values are consecutive from 1 to 12. Zero means none. The TalkValue import is not
        /// used by this enum.
        /// </summary>
        None = 0,

        Greeting = 1,

        Login = 2,

        Touch = 3,

        Idle = 4,

        ReLogin = 5,

        AddFriend = 6,

        StockPlus = 7,

        StockMinus = 8,

        TouchBust = 9,

        TouchFace = 10,

        TouchHead = 11,

        Birthday = 12,
    }
}
