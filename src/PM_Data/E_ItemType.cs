namespace PM_Data
{
    /// <summary>
    /// 아이템 종류 정의
    /// </summary>
    public enum E_ItemType : byte
    {
        /// <summary>
        /// Byte-backed. Costume (99) and Reset (100) are set apart from the consecutive 1–9 range.
        /// The comments next to Cube and PremiumResource name other currencies than their member
        /// names.
        /// </summary>
        None = 0,    
        Cube = 1,                // 보석
        PremiumResource = 2,     // 골드
        TimeWarp = 3,            // 시간 감속 아이템
        WormHole = 4,            // 웜홀 이용권 아이템
        PlanetBoost = 5,         // 행성 이익 올라감
        Ring = 6,                // RING 상승
        PlanetFarm = 7,          // 농장
        GasMining = 8,           // 가스 채굴기
        CargoReform = 9,         // 핵 재배치
        Costume = 99,            // 복장 시스템
        Reset = 100              // 프레스티지 리셋
    }
}
