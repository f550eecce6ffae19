/*
 * Adds a second level property that reuses the planet manager's clamping and updates the derived
 * values at the chosen level. It does not raise OnAchieveLv or call CheckHeart.
 */
using DataKit;
using Mono.Math;

namespace PM_Data
{
    /// <summary>
    /// 시뮬 매니저 클래스
    /// </summary>
    public class SimulManagerInfo : Data_Manager
    {
        //============================================================
        //
        // 매니저 레벨만 별도로 작업을 수행함. (UI 제어 추가)
        //
        //============================================================
        public int SimulManagerLevel
        {
            get { return _ManagerLevel; }
            set
            {
                // Same rule as ManagerLevel: values below 1 are ignored, a MaxLevel of 0 or less
                // means no cap, and TopLevel still rises.
                if (1 > value)
                    return;

                int ResultLv;
                if (0 >= MaxLevel)
                    ResultLv = value;
                else
                    ResultLv = (value < MaxLevel) ? value : MaxLevel;

                _ManagerLevel = ResultLv;
                if (TopLevel < _ManagerLevel)
                    TopLevel = _ManagerLevel;

                // Only the crystal multiplier and, above level 4, the planet's level-up cost are
                // refreshed. This object's own LevelUpCost and IsMinTimeCollect keep their earlier
                // values.
                UpdateCollectCrystalPercent();
                if (4 < ManagerLevel)
                {
                    if (null != Planet)
                        Planet.UpdateLevelUpCost();
                }
            }
        }
    }
}
