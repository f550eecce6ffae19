using System;
using System.Collections.Generic;

using DataKit;
using Mono.Math;

namespace PM_Data
{
    /// <summary>
    /// 기본 매니저 정보. 관장 매니저와 게임 매니저 공용
    /// </summary>
    public abstract class Data_ManagerInfo
    {
        //============================================================
        //
        // 매니저 공개 텍스트 데이터
        //
        //============================================================
        public MaskInt IDX;
        public MaskInt Key_TextName;
        public MaskInt Key_TextNote01;
        public MaskInt Key_TextNote02;
        public MaskInt Key_TextNote03;
        public MaskInt Key_TextNote04;
        //매니저 이미지
        public string Tag_ResManager;
        public string Tag_ResCostume;
        //비용 타입
        public E_CostType CostType;

        //============================================================
        //
        // 매니저 데이터 편의
        //
        //============================================================
        //잠금해제 비용 저장용
        public string _UnlockCost;
        /// <summary>
        /// Set by subclasses when parsing the manager table packet.
        /// </summary>
        public BigInteger UnlockCost { get; protected set; }
        //레벨 1당 상승치 퍼센트 (백분률)
        public MaskFloat CostPercent;
        //최대 레벨
        public MaskInt MaxLevel;

        //============================================================
        //
        // 매니저 정보: Unlock
        //  -: Project 내에서 Unlock 여부를 확인할 수 있다.
        //      잠금을 풀 수 있는 상태일 경우, 해금을 수행한다.
        //
        //============================================================
        MaskBool _Unlock;
        public bool Unlock
        {
            get { return _Unlock; }
            set
            {
                // The flag is stored before UnlockWork runs so the work sees Unlock as true;
                // setting true again reruns UnlockWork.
                _Unlock = value;
                if (true == value)
                    UnlockWork();
            }
        }
        //추가 해금 작업
        public abstract void Reset();
        public abstract void UnlockWork();
        public Action<int, int> OnAchieveUnlock;        //Unlock 수행시 체크할 이벤트

        //============================================================
        //
        // 매니저 정보: ManagerLv
        //  : Project 내에서 레벨을 확인 할 수 있다.
        //      MaxLevel 관련 처리가 수행되었다.
        //
        //============================================================
        protected MaskInt _ManagerLevel = 1;
        public abstract int DesirabilityLv { get; }
        public abstract int ManagerLevel { get; set; }

        public MaskInt TopLevel;
        /// <summary>
        /// Returns true while ManagerLevel is below MaxLevel, and false while locked.
        /// </summary>
        public bool Get_ManagerUpAble()
        {
            if (false == Unlock)
                return false;
            return ManagerLevel < MaxLevel;
        }
        public MaskFloat TotalDisplayTime;
        public Action<int, int, int, int> OnAchieveLv;

        //============================================================
        //
        // 매니저 정보: LevelUP
        //  : Project 내에서 레벨을 올릴때 처리해야 하는 비용을 확인 할 수 있다.
        //
        //============================================================
        /// <summary>
        /// // 레벨 올릴때 처리해야되는 코스트
        /// </summary>
        public BigInteger LevelUpCost { get; protected set; }
        public E_CostType LevelUpCostType { get; protected set; }
        /// <summary>
        /// 레벨 업 코스트를 갱신해준다.
        /// </summary>
        public abstract void UpdateLevelUpCost();

        //============================================================
        //
        // 매니저 정보: 최소시간 업데이트 여부
        //  : 매니저의 레벨이 변함에 따라서, 행성의 TimeInterval 갱신 여부 결정됨
        //
        //============================================================
        public MaskBool IsMinTimeCollect { get; protected set; }

        //게임 매니저 여부
        public bool IsGlobal { get; protected set; }

        //============================================================
        //
        // 매니저 정보: 결과용 Real 데이터
        //  : 최종 데이터가 변형될 것 처리하는데 사용됨.
        //
        //============================================================
        public void Set_Packet_GameInfo(Packet_User_GameInfo Packet)
        {
            if (null == Packet)
                return;
            // Packets for another manager are ignored.
            if (Packet.Key_Manager != IDX)
                return;

            TotalDisplayTime = Packet.TotalDisplayTime;
            TopLevel = Packet.ManagerTopLevel;

            if (null != Packet.DicCostume)
            {
                // The local costume list is replaced only when the packet carries one; a null list
                // leaves it untouched.
                DicCostume.Clear();
                for (int i = 0; i < Packet.DicCostume.Count; ++i)
                    DicCostume.Add(Packet.DicCostume.Keys[i], Packet.DicCostume.Values[i]);
            }

            //레벨 미만이면 리턴
            if (Packet.ManagerLv < 1)
                return;

            // Unlock goes first so UnlockWork runs before the level setter triggers its cost and
            // skill updates.
            Unlock = true;
            ManagerLevel = Packet.ManagerLv;
            IsFirst = Packet.IsFirst;
            Key_SelectCostume = Packet.Key_SelectCostume;
        }
        public void Get_Packet_GameInfo(ref Packet_User_GameInfo Packet)
        {
            if (null == Packet)
                return;

            Packet.Key_Manager = IDX;
            Packet.ManagerTopLevel = TopLevel;
            Packet.TotalDisplayTime = TotalDisplayTime;

            // Costumes are copied only into an existing packet list; a null list is not created.
            if (null != Packet.DicCostume)
            {
                Packet.DicCostume.Clear();
                for (int i = 0; i < DicCostume.Count; ++i)
                    Packet.DicCostume.Add(DicCostume.Keys[i], DicCostume.Values[i]);
            }

            // Locked managers write no level, first-flag or costume selection.
            if (false == Unlock)
                return;

            Packet.ManagerLv = ManagerLevel;
            Packet.IsFirst = IsFirst;
            Packet.Key_SelectCostume = Key_SelectCostume;
        }
        public MaskBool IsFirst = true;
        public MaskInt Key_SelectCostume = 1;
        public SortedList<byte, MaskBool> DicCostume = new SortedList<byte, MaskBool>();

        public void CheckHeart()
        {
            if (null == OnHeartFull)
                return;
            // Fires only when the score exceeds 99, that is reaches the cap of 100.
            if (99 < DesirabilityLv)
                OnHeartFull((int)IDX);
        }
        public Action<int> OnHeartFull;
    }
}
