/// <summary>
/// Numbers the reset and note popups compare against or show.
/// </summary>
public static class Define
{
    /// <summary>
    /// Remote is PM_Data.E_ItemType.Reset (100), the only item type the reset popup opens for.
    /// </summary>
    public enum E_ItemType
    {
        Remote = 100,
    }

    /// <summary>
    /// The reset store item's Key_Target.
    /// </summary>
    public enum E_ResetType
    {
        Positive = 1,
        Negative = 2,
    }

    /// <summary>
    /// Text ids: Text_NNNNNN is text NNNNNN.
    /// </summary>
    public enum E_TextDefine
    {
        Text_110145 = 110145,
        Text_160108 = 160108,
        Text_160109 = 160109,
        Text_160112 = 160112,
        Text_160113 = 160113,
    }
}
