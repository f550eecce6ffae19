namespace PM_Data
{
    /// <summary>
    /// 여러 재화 단위가 존재하는 클래스의 재화 단위 판정용 enum
    /// </summary>
    public enum E_CostType : byte
    {
        /// <summary>
        /// Zero marks no currency. The numbers differ from E_GoodsType, so convert by name, not by
        /// value.
        /// </summary>
        None = 0,

        Gold = 1,

        Cube = 2,

        Crystal = 3,

        Gas = 4,

        Point = 5,
    }
}
