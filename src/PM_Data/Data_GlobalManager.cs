/*
 * Specialises the shared manager data for a global manager, marked by IsGlobal being true.
 * Set_Packet_Manager loads the table values. After that, assigning ManagerLevel clamps the level
 * and reports it through OnAchieveLv. It then recomputes SkillPercent linearly from _SkillBase and
 * _SkillPercent, and LevelUpCost linearly from the cube base cost. Finally it calls CheckHeart.
 * DesirabilityLv scores level, display time and owned costumes on a scale of 0 to 100.
 */
using DataKit;
using Mono.Math;

namespace PM_Data
{
    /// <summary>
    /// 게임 매니저용 매니저 정보
    /// </summary>
    public class Data_GlobalManager : Data_ManagerInfo
    {
        //============================================================
        //
        // 매니저 공개 텍스트 데이터
        //
        //============================================================
        public MaskInt Key_OpenGalaxy;
        public MaskInt Key_TextDesc;        // 매니저 효과에 대한 설명

        //============================================================
        //
        // 매니저 데이터 편의
        //
        //============================================================
        public MaskFloat SkillPercent { get; private set; }

        public string _LevelUpCost_Cube;
        public BigInteger LevelUpCost_Cube = 0;

        public MaskFloat _SkillBase;
        public MaskFloat _SkillPercent;

        public void Set_Packet_Manager(Packet_Manager Packet, KeyWorker<int, Data_Planet> Set_Planet)
        {
            IsGlobal = true;

            IDX = (MaskInt)Packet.IDX;
            // Key_OpenGalaxy takes the packet's Key_Planet value and is kept only as a key; no
            // planet is looked up for this manager.
            Key_OpenGalaxy = (MaskInt)Packet.Key_Planet;
            Key_TextName = (MaskInt)Packet.Key_TextName;
            Key_TextDesc = (MaskInt)Packet.Key_TextDesc01;
            Key_TextNote01 = (MaskInt)Packet.Key_TextNote01;
            Key_TextNote02 = (MaskInt)Packet.Key_TextNote02;
            Key_TextNote03 = (MaskInt)Packet.Key_TextNote03;
            Key_TextNote04 = (MaskInt)Packet.Key_TextNote04;

            Tag_ResManager = Packet.Tag_ResManager;
            Tag_ResCostume = Packet.Tag_ResCostume;
            CostType = Packet.CostType;

            _UnlockCost = Packet.UnlockCost;

            // The cube level-up base cost is read from the packet's Level01UpCost_Cry field.
            _LevelUpCost_Cube = Packet.Level01UpCost_Cry;
            CostPercent = Packet.CostPercent;
            MaxLevel = Packet.MaxLevel;

            _SkillBase = Packet.SkillBase;
            _SkillPercent = Packet.SkillPercent;
            // Initial skill is the base alone, as UpdateSkilPercent gives at level 1.
            SkillPercent = (_SkillBase);

            UnlockCost = BigInteger.Parse(_UnlockCost);
            // LevelUpCost stays 0 until ManagerLevel is assigned, because only that setter calls
            // UpdateLevelUpCost.
            LevelUpCost = 0;
            LevelUpCostType = E_CostType.Cube;
            LevelUpCost_Cube = BigInteger.Parse(_LevelUpCost_Cube);
        }

        public override void Reset()
        {
        }

        public override void UnlockWork()
        {
            // Reports the unlock with 0 as the second argument, where a planet manager passes its
            // planet's galaxy key.
            if (null != OnAchieveUnlock)
                OnAchieveUnlock((int)IDX, 0);
        }



        public override int DesirabilityLv
        {
            get
            {
                // Each level counts 3 points up to level 20, and display time counts one point per
                // 1440 up to 86400, so each part tops out at 60. Each owned costume adds 5, and
                // the total is capped at 100. Example: level 10 with 14400 display time gives 30 +
                // 10 = 40.
                int ResultLv = 0;

                //매니저 레벨 환산
                ResultLv = (ManagerLevel < 20 ? ManagerLevel : 20) * 3 + ((TotalDisplayTime < 86400 ? (int)TotalDisplayTime : 86400) / 1440);

                //코스튬 레벨 환산
                for (int i = 0; i < DicCostume.Count; ++i)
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
                // Zero or negative levels are ignored, so the state is unchanged and no events are
                // raised.
                if (0 >= value)
                    return;

                int ResultLv;
                // A MaxLevel of 0 or less means no cap. Otherwise the value is clamped, so 25 with
                // MaxLevel 20 stores 20.
                if (0 >= MaxLevel)
                    ResultLv = value;
                else
                    ResultLv = (value < MaxLevel) ? value : MaxLevel;

                _ManagerLevel = ResultLv;
                if (TopLevel < _ManagerLevel)
                    TopLevel = _ManagerLevel;

                if (null != OnAchieveLv)
                    OnAchieveLv((int)IDX, (int)_ManagerLevel, (int)MaxLevel, (int)TopLevel);

                // Skill and cost are recomputed after the level is stored. CheckHeart comes last
                // because DesirabilityLv reads the new level.
                UpdateSkilPercent();
                UpdateLevelUpCost();

                CheckHeart();
            }
        }

        //스킬 특성
        public void UpdateSkilPercent()
        {
            // Linear in level: with base 2 and a per-level step of 0.5, level 5 gives 0.5 * 4 + 2
            // = 4.
            SkillPercent = (_SkillPercent * (ManagerLevel - 1) + _SkillBase);
        }
        public override void UpdateLevelUpCost()
        {
            // CostPercent is truncated to an int before multiplying. With base 100 and CostPercent
            // 10.7, level 4 costs 100 + 10 * 3 = 130.
            LevelUpCost = LevelUpCost_Cube + (int)(float)CostPercent * (ManagerLevel - 1);
        }
    }

}
