/*
 * Specialises the shared manager data for a manager bound to one planet. Set_Packet_Manager parses
 * the tiered cost strings, then looks up the planet through the supplied delegate and links both
 * sides. Assigning ManagerLevel clamps the level, raises OnAchieveLv and refreshes the crystal
 * multiplier. Above level 5 it also enables minimum-time collection and refreshes the planet's
 * interval and level-up cost. UpdateLevelUpCost picks a cost tier from the level. It charges gas
 * at levels 5, 10 and 15, and otherwise grows the tier's crystal base geometrically by
 * CostPercent.
 */
using System;

using DataKit;
using Mono.Math;

namespace PM_Data
{

    /// <summary>
    /// 관장 매니저용 매니저 정보(행성 단위)
    /// </summary>
    public class Data_Manager : Data_ManagerInfo
    {
        //============================================================
        //
        // 매니저 공개 텍스트 데이터
        //
        //============================================================
        public MaskInt Key_Planet;
        public MaskInt Key_TextDesc01;
        public MaskInt Key_TextDesc02;
        public MaskInt Key_TextDesc06;
        public MaskInt Key_TextDesc11;

        //============================================================
        //
        // 매니저 데이터 편의
        //  : 각각의 레벨별 비용 계산
        //      1, 2, 3, 4, 5, , 5{ 2,4,
        //       , 6, 7, 8, 9,10, 8{ 3,6,
        //       ,11,12,13,14,15, 7{ 4,8,
        //       ,16,17,18,19,20, 6{ 5,10,
        //
        //       , 5, 4, 3, 2, 1
        //       , 3, 2, 1
        //       , 7, 6, 5, 4, 3, 2, 1
        //       ,17,16,15,14,13,12,11,10, 9, 8, 7, 6, 5, 4, 3, 2, 1
        //          (1)   (2)   (3)   (4)   (5)   (6)   (7)   (8)   (9)   (10)  (11)  (12)  (13)  (14)  (15)  (16)
        //
        //============================================================
        public MaskFloat CollectCrystalPercent { get; private set; }

        /// <summary>
        /// Each tier's base cost is kept as the raw packet string plus its parsed BigInteger.
        /// Crystal bases start the tiers at levels 1, 6, 11 and 16, and gas costs apply at exactly
        /// levels 5, 10 and 15.
        /// </summary>
        public string _Level01UpCost_Cry;
        public BigInteger Level01UpCost_Cry = 0;
        public string _Level06UpCost_Cry;
        public BigInteger Level06UpCost_Cry = 0;
        public string _Level11UpCost_Cry;
        public BigInteger Level11UpCost_Cry = 0;
        public string _Level16UpCost_Cry;
        public BigInteger Level16UpCost_Cry = 0;
        public string _Level05UpCost_Gas;
        public BigInteger Level05UpCost_Gas = 0;
        public string _Level10UpCost_Gas;
        public BigInteger Level10UpCost_Gas = 0;
        public string _Level15UpCost_Gas;
        public BigInteger Level15UpCost_Gas = 0;

        /// <summary>
        /// These come from the packet's SkillBase and SkillPercent and feed the crystal multiplier.
        /// </summary>
        public MaskFloat _CollectCrystalBase;
        public MaskFloat _CollectCrystalPercent;

        public void Set_Packet_Manager(Packet_Manager Packet, KeyWorker<int, Data_Planet> Set_Planet)
        {
            // A null packet leaves every field untouched.
            if (null == Packet)
                return;

            IsGlobal = false;

            IDX = (MaskInt)Packet.IDX;
            Key_Planet = (MaskInt)Packet.Key_Planet;
            Key_TextName = (MaskInt)Packet.Key_TextName;
            Key_TextDesc01 = (MaskInt)Packet.Key_TextDesc01;
            Key_TextDesc02 = (MaskInt)Packet.Key_TextDesc02;
            Key_TextDesc06 = (MaskInt)Packet.Key_TextDesc06;
            Key_TextDesc11 = (MaskInt)Packet.Key_TextDesc11;
            Key_TextNote01 = (MaskInt)Packet.Key_TextNote01;
            Key_TextNote02 = (MaskInt)Packet.Key_TextNote02;
            Key_TextNote03 = (MaskInt)Packet.Key_TextNote03;
            Key_TextNote04 = (MaskInt)Packet.Key_TextNote04;

            Tag_ResManager = Packet.Tag_ResManager;
            Tag_ResCostume = Packet.Tag_ResCostume;
            CostType = Packet.CostType;

            _UnlockCost = Packet.UnlockCost;

            _Level01UpCost_Cry = Packet.Level01UpCost_Cry;
            _Level05UpCost_Gas = Packet.Level05UpCost_Gas;
            _Level06UpCost_Cry = Packet.Level06UpCost_Cry;
            _Level10UpCost_Gas = Packet.Level10UpCost_Gas;
            _Level11UpCost_Cry = Packet.Level11UpCost_Cry;
            _Level15UpCost_Gas = Packet.Level15UpCost_Gas;
            _Level16UpCost_Cry = Packet.Level16UpCost_Cry;
            CostPercent = Packet.CostPercent;
            MaxLevel = Packet.MaxLevel;

            _CollectCrystalBase = Packet.SkillBase;
            _CollectCrystalPercent = Packet.SkillPercent;
            // Matches UpdateCollectCrystalPercent at level 1 without the high-level bonus, so the
            // multiplier is usable before any level is set.
            CollectCrystalPercent = (1 + _CollectCrystalBase);

            //처리 내용
            UnlockCost = BigInteger.Parse(_UnlockCost);
            // LevelUpCost stays 0 until ManagerLevel is assigned, because the setter is what calls
            // UpdateLevelUpCost.
            LevelUpCost = 0;
            LevelUpCostType = E_CostType.Crystal;
            Level01UpCost_Cry = BigInteger.Parse(_Level01UpCost_Cry);
            Level05UpCost_Gas = BigInteger.Parse(_Level05UpCost_Gas);
            Level06UpCost_Cry = BigInteger.Parse(_Level06UpCost_Cry);
            Level10UpCost_Gas = BigInteger.Parse(_Level10UpCost_Gas);
            Level11UpCost_Cry = BigInteger.Parse(_Level11UpCost_Cry);
            Level15UpCost_Gas = BigInteger.Parse(_Level15UpCost_Gas);
            Level16UpCost_Cry = BigInteger.Parse(_Level16UpCost_Cry);

            //Planet 검색
            if (0 < Key_Planet)
            {
                // Set_Planet resolves the key to planet data. When a planet is found, it gets a
                // back reference to this manager.
                Planet = Set_Planet(Key_Planet);
                if (null != Planet)
                {
                    Planet.Manager = this;
                }
            }
        }

        /// <summary>
        /// Stays null when Key_Planet is 0 or the lookup fails, and every use in this class checks
        /// for null first.
        /// </summary>
        public Data_Planet Planet;


        public override void Reset()
        {
            // Setting Unlock to false skips UnlockWork. Assigning ManagerLevel = 1 then runs the
            // full setter, which raises OnAchieveLv, recomputes the multiplier and cost, and calls
            // CheckHeart. TopLevel is not lowered.
            Unlock = false;
            IsFirst = true;
            ManagerLevel = 1;
        }
        public override void UnlockWork()
        {
            // Without a linked planet nothing happens, and the OnAchieveUnlock callback is not
            // raised either.
            if (null == Planet)
                return;

            // The planet's minimum collect time is refreshed before the unlock is reported with
            // the planet's galaxy key.
            Planet.UpdateCollectMinSec();
            if(null != OnAchieveUnlock)
                OnAchieveUnlock((int)IDX, (int)Planet.Key_Galaxy);
        }


        public override int DesirabilityLv
        {
            get
            {
                // Planet level counts one point per 32 up to 1000, for a maximum of 31. Manager
                // level counts 4 per level up to 15, for a maximum of 60. Display time counts one
                // per 1600 up to 64800, for a maximum of 40. Each owned costume adds 5, and the
                // total is capped at 100. Example: planet level 320, manager level 10, display
                // time 16000 and one costume give 10 + 40 + 10 + 5 = 65.
                int ResultLv = 0;

                //행성 레벨 환산
                if (null != Planet)
                    ResultLv = (Planet.PlanetLevel < 1000 ? Planet.PlanetLevel : 1000) / 32;

                //매니저 레벨 환산
                ResultLv += (ManagerLevel < 15 ? ManagerLevel : 15) * 4 + ((TotalDisplayTime < 64800 ? (int)TotalDisplayTime : 64800) / 1600);

                //코스튬 레벨 환산
                for (int i=0; i<DicCostume.Count; ++i)
                {
                    if (true == DicCostume.Values[i])
                        ResultLv += 5;
                }

                if (100 <= ResultLv)
                    return 100;

                return ResultLv;
            }
        }

        //============================================================
        //
        // 매니저 레벨만 별도로 작업을 수행함. (UI 제어 추가)
        //
        //============================================================
        public override int ManagerLevel
        {
            get { return _ManagerLevel; }
            set
            {
                // Levels below 1 are ignored.
                if (1 > value)
                    return;

                int ResultLv;
                // A MaxLevel of 0 or less means no cap; otherwise the value is clamped to
                // MaxLevel.
                if (0 >= MaxLevel)
                    ResultLv = value;
                else
                    ResultLv = (value < MaxLevel) ? value : MaxLevel;

                _ManagerLevel = ResultLv;
                if (TopLevel < _ManagerLevel)
                    TopLevel = _ManagerLevel;

                if (null != OnAchieveLv)
                    OnAchieveLv((int)IDX, (int)_ManagerLevel, (int)MaxLevel, (int)TopLevel);

                // IsMinTimeCollect is recomputed on every assignment, so dropping back to level 5
                // or below turns it off again. The planet interval, however, is refreshed only
                // while above 5.
                IsMinTimeCollect = (5 < _ManagerLevel);
                if (5 < _ManagerLevel && null != Planet)
                    Planet.UpdateCollectTimeInterval();

                // UpdateCollectCrystalPercent also pushes the new multiplier to the planet.
                UpdateCollectCrystalPercent();
                UpdateLevelUpCost();
                //관매 스킬 활성 확인
                if (5 < ManagerLevel)
                {
                    if (null != Planet)
                        Planet.UpdateLevelUpCost();
                }

                // CheckHeart runs last because DesirabilityLv depends on the level just stored.
                CheckHeart();
            }
        }

        //Crystal 특성
        public void UpdateCollectCrystalPercent()
        {
            // The value is 1, plus the packet base, plus a per-level step. With step 0.2 and base
            // 0.5, level 6 gives 0.2 * 5 + 0.5 + 1 = 2.5. Past G_ConstValue.Manager_Skill_Lv15, a
            // flat 15 is added on top.
            CollectCrystalPercent = (_CollectCrystalPercent * (ManagerLevel - 1) + _CollectCrystalBase + 1.0f);
            if(G_ConstValue.Manager_Skill_Lv15 < ManagerLevel)
            {
                CollectCrystalPercent += 15;
            }

            // The planet is notified only after the final value, bonus included, is stored.
            if (null == Planet)
                return;
            Planet.UpdateCollectCrystal();
        }

        public override void UpdateLevelUpCost()
        {
            BigInteger N_Cost;
            // Levels 1 to 4 use the level-1 crystal base. Levels 5, 10 and 15 charge a flat gas
            // cost and return early. Levels 6 to 9, 11 to 14, and 16 upward use their own tier's
            // crystal base.
            int N_Level = 1;

            if (0 < ManagerLevel && ManagerLevel < 5)
            {
                N_Cost = Level01UpCost_Cry;
                LevelUpCostType = E_CostType.Crystal;
                // N_Level is 0 at level 1, so the first step costs exactly the base.
                N_Level = ManagerLevel - 1;
            }
            else if (ManagerLevel == 5) { LevelUpCost = Level05UpCost_Gas; LevelUpCostType = E_CostType.Gas; return; }
            else if (5 < ManagerLevel && ManagerLevel < 10)
            {
                N_Cost = Level06UpCost_Cry;
                LevelUpCostType = E_CostType.Crystal;
                // N_Level counts levels within the tier, starting at 0 for 1, 6, 11 and 16.
                N_Level = ManagerLevel - 6;
            }
            else if (ManagerLevel == 10) { LevelUpCost = Level10UpCost_Gas; LevelUpCostType = E_CostType.Gas; return; }
            else if (10 < ManagerLevel && ManagerLevel < 15)
            {
                N_Cost = Level11UpCost_Cry;
                LevelUpCostType = E_CostType.Crystal;
                N_Level = ManagerLevel - 11;
            }
            else if (ManagerLevel == 15) { LevelUpCost = Level15UpCost_Gas; LevelUpCostType = E_CostType.Gas; return; }
            else
            {
                N_Cost = Level16UpCost_Cry;
                LevelUpCostType = E_CostType.Crystal;
                N_Level = ManagerLevel - 16;
            }


            //공식에 사용할 레벨 섹션 값
            if (100 < CostPercent) CostPercent = 100f;
            // CostPercent is first clamped to 100 in place, which changes the stored field. The
            // thresholds then pick the stage length N_Section: larger CostPercent values give
            // shorter stages. At 1 or below, no growth applies and the tier base is the cost.
            var N_Section = 8;
            if (64 < CostPercent)           //1.000000000..
                N_Section = 8;
            else if (42 < CostPercent)      //1.021580047...
                N_Section = 9;
            else if (30 < CostPercent)      //1.037212429....
                N_Section = 10;
            else if (22 < CostPercent)      //1.048868424....
                N_Section = 11;
            else if (17 < CostPercent)      //1.058442256....
                N_Section = 12;
            else if (14 < CostPercent)      //1.066578393...
                N_Section = 13;
            else if (12 < CostPercent)      //1.073627491...
                N_Section = 14;
            else if (10 < CostPercent)      //1.079781688...
                N_Section = 15;
            else if (9 < CostPercent)       //1.085170695...
                N_Section = 16;
            else if (8 < CostPercent)       //1.089895296...
                N_Section = 17;
            else if (7 < CostPercent)       //1.094036507...
                N_Section = 18;
            else if (6 < CostPercent)       //1.097659731...
                N_Section = 19;
            else if (5 < CostPercent)       //1.100822397...
                N_Section = 20;
            else if (4 < CostPercent)       //1.113103095...
                N_Section = 23;
            else if (3 < CostPercent)       //1.140123834...
                N_Section = 33;
            else if (2 < CostPercent)       //1.211437388...
                N_Section = 53;
            else if (1 < CostPercent)       //1.222602455...
                N_Section = 54;
            //1.433120564...
            else
            {
                LevelUpCost = N_Cost;
                return;
            }

            //앞에서 처리한 레벨 섹션 값으로 나누기
            int N_Stage = N_Level / N_Section;      //스테이지
            // The level within the tier splits into whole stages of N_Section levels plus a
            // remainder. With N_Section 9 and N_Level 20, that is 2 stages and a remainder of 2.
            int N_Remainder = N_Level % N_Section;  //나머지 레벨 처리용

            //실제 비용을 처리하기
            if (0 < N_Stage)
            {
                // The float power is scaled by G_ConstValue.Precision and truncated to ulong, so
                // the multiply runs in integer arithmetic; the scale is then divided back out. One
                // stage multiplies the cost by about CostPercent to the N_Section power.
                ulong UL_1000times = (ulong)((Math.Pow((float)CostPercent, N_Section) )*G_ConstValue.Precision);
                if (2 > N_Stage)
                {
                    N_Cost = (N_Cost * UL_1000times) / G_ConstValue.Precision;
                }
                else
                {
                    // For several stages, the scaled factor and the divisor are each raised to
                    // N_Stage before a single multiply and divide, so the integer division
                    // truncates once rather than once per stage.
                    BigInteger N_MultipleTotal = (BigInteger)UL_1000times;
                    N_MultipleTotal = N_MultipleTotal.Pow(N_Stage);
                    BigInteger N_DivideTotal = (BigInteger)G_ConstValue.Precision;
                    N_DivideTotal = N_DivideTotal.Pow(N_Stage);
                    N_Cost = (N_Cost * N_MultipleTotal) / N_DivideTotal;
                }
            }
            if(0 < N_Remainder)
            {
                // The remainder multiplies by CostPercent to the N_Remainder power, scaled the
                // same way. With N_Section 9, 2 stages and a remainder of 2, the total factor is
                // about CostPercent to the 2 * 9 + 2 = 20th power.
                N_Cost *= (ulong)((Math.Pow((float)CostPercent, N_Remainder)) * G_ConstValue.Precision);
                N_Cost /= G_ConstValue.Precision;
            }
            LevelUpCost = N_Cost;
        }

    }

}
