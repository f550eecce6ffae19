/*
 * Keeps account-wide collection modifiers and purchase flags, and notifies listeners when they
 * change. Every setter compares first and returns on an equal value, so events fire only on real
 * changes. Changes that affect collection timing raise the time-interval event and then the
 * crystal event. Changes that affect only amounts raise just the crystal event, and CollectGas
 * raises none. Set_Packet pushes a store packet through these setters, so a single load can fire
 * several events in a row.
 */
using System;

using DataKit;

namespace PM_Data
{
    public class Data_Global
    {

        //============================================================
        //
        // 게이트 제어 이벤트
        //
        //============================================================
        public Action OnUpdateCollectCrystal;
        /// <summary>
        /// Both actions are invoked synchronously from inside the setters below. Either may be
        /// null, which the raise helpers check before calling.
        /// </summary>
        public Action OnUpdateCollectTimeInterval;


        //============================================================
        //
        // 장비 및 특성 정보
        //
        //============================================================
        MaskFloat _CollectTime;
        /// <summary>
        /// The backing fields are MaskFloat and are compared with, and assigned from, plain floats
        /// in the properties below.
        /// </summary>
        MaskFloat _CollectCrystal;
        MaskFloat _CollectGas;
        MaskFloat _CollectHighmineral;

        //============================================================
        //
        // 장비 및 특성 갱신함수
        //      : 부모 행성의 Crystal, MineralInterval을 갱신한다.
        //          - MineralInterval 관련 갱신의 경우, 계속 갱신하면 부담되서,
        //             수치가 달라지는 경우에만 갱신해줌
        //
        //============================================================
        void Set_UpdateCollectCrystal()
        {
            // The null check makes raising a no-op when nobody has subscribed.
            if (null != OnUpdateCollectCrystal)
                OnUpdateCollectCrystal();
        }
        /// <summary>
        /// Used by CollectTime and the 70001 to 70003 flags. It raises the interval event first and
        /// then the crystal event, so a timing change also reaches crystal listeners without a
        /// separate trigger.
        /// </summary>
        void Set_UpdateCollectTimeInterval()
        {
            if (null != OnUpdateCollectTimeInterval)
                OnUpdateCollectTimeInterval();
            if (null != OnUpdateCollectCrystal)
                OnUpdateCollectCrystal();
        }

        //============================================================
        //
        // 장비 갱신함수는 MineralInterval을 수정하기 때문에
        //  강제로 수행해주는 것을 막고, private 한정으로 변경
        //
        //============================================================
        public float CollectTime { get { return _CollectTime; } set { if (_CollectTime == value) return; _CollectTime = value; Set_UpdateCollectTimeInterval(); } }

        //============================================================
        //
        // Crystal 특성은 값이 달라지는 경우에만 갱신 이벤트를 호출한다.
        //
        //============================================================
        public float CollectCrystal { get { return _CollectCrystal; } set { if (_CollectCrystal == value) return; _CollectCrystal = value; Set_UpdateCollectCrystal(); } }
        /// <summary>
        /// Gas changes only store the value and raise no event, so anything derived from CollectGas
        /// has to read it on demand.
        /// </summary>
        public float CollectGas { get { return _CollectGas; } set { if (_CollectGas == value) return; _CollectGas = value; } }
        /// <summary>
        /// Highmineral changes reuse the crystal event; no separate event exists for this value.
        /// </summary>
        public float CollectHighmineral { get { return _CollectHighmineral; } set { if (_CollectHighmineral == value) return; _CollectHighmineral = value; Set_UpdateCollectCrystal(); } }


        //============================================================
        //
        // 결제 특성 정보
        //
        //============================================================
        MaskBool _IsGiftPR;
        /// <summary>
        /// Purchase flags. Each property below compares before storing, so assigning the current
        /// value does nothing.
        /// </summary>
        MaskBool _IsStore_20001;
        MaskBool _IsStore_50001;
        MaskBool _IsStore_50002;
        MaskBool _IsStore_50003;
        MaskBool _IsStore_70001;
        MaskBool _IsStore_70002;
        MaskBool _IsStore_70003;

        //============================================================
        //
        // IsGiftPR 갱신
        //
        //============================================================
        public bool IsGiftPR
        {
            get { return _IsGiftPR; }
            set
            {
                // The early return keeps a repeated flag from a packet from raising the crystal
                // event again.
                if (_IsGiftPR == value)
                    return;
                _IsGiftPR = value;
                Set_UpdateCollectCrystal();
            }
        }

        //============================================================
        //
        // 스토어 20001 갱신
        //
        //============================================================
        public bool IsStore_20001
        {
            get { return _IsStore_20001; }
            set
            {
                // The same compare-then-store rule applies here. An actual change raises only the
                // crystal event.
                if (_IsStore_20001 == value)
                    return;
                _IsStore_20001 = value;
                Set_UpdateCollectCrystal();
            }
        }

        //============================================================
        //
        // 스토어 50001 갱신
        //
        //============================================================
        public bool IsStore_50001
        {
            get { return _IsStore_50001; }
            set
            {
                if (_IsStore_50001 == value)
                    return;
                _IsStore_50001 = value;
                Set_UpdateCollectCrystal();
            }
        }
        //============================================================
        //
        // 스토어 50002 갱신
        //
        //============================================================
        public bool IsStore_50002
        {
            get { return _IsStore_50002; }
            set
            {
                if (_IsStore_50002 == value)
                    return;
                _IsStore_50002 = value;
                Set_UpdateCollectCrystal();
            }
        }
        //============================================================
        //
        // 스토어 50003 갱신
        //
        //============================================================
        public bool IsStore_50003
        {
            get { return _IsStore_50003; }
            set
            {
                if (_IsStore_50003 == value)
                    return;
                _IsStore_50003 = value;
                Set_UpdateCollectCrystal();
            }
        }

        //============================================================
        //
        // 스토어 70001 갱신
        //
        //============================================================
        public bool IsStore_70001
        {
            get { return _IsStore_70001; }
            set
            {
                // The 70001 to 70003 flags affect collection timing, so unlike the other flags
                // they raise the interval event followed by the crystal event.
                if (_IsStore_70001 == value)
                    return;
                _IsStore_70001 = value;
                Set_UpdateCollectTimeInterval();
            }
        }
        //============================================================
        //
        // 스토어 70002 갱신
        //
        //============================================================
        public bool IsStore_70002
        {
            get { return _IsStore_70002; }
            set
            {
                if (_IsStore_70002 == value)
                    return;
                _IsStore_70002 = value;
                Set_UpdateCollectTimeInterval();
            }
        }
        //============================================================
        //
        // 스토어 70003 갱신
        //
        //============================================================
        public bool IsStore_70003
        {
            get { return _IsStore_70003; }
            set
            {
                if (_IsStore_70003 == value)
                    return;
                _IsStore_70003 = value;
                Set_UpdateCollectTimeInterval();
            }
        }


        //============================================================
        //
        // 인게임 정보 데이터 넣기
        //
        //============================================================
        public void Set_Packet(Packet_User_Store Packet)
        {
            // Expects a non-null Packet. Every assignment goes through a setter, so each changed
            // flag raises its own events. For example, if IsStore_50001 and IsStore_70001 both
            // flip, the crystal event runs once for the first, then the interval and crystal
            // events run for the second. Unchanged flags raise nothing.
            IsGiftPR = Packet.IsGiftPR;
            IsStore_20001 = Packet.IsStore_20001;
            IsStore_50001 = Packet.IsStore_50001;
            IsStore_50002 = Packet.IsStore_50002;
            IsStore_50003 = Packet.IsStore_50003;
            IsStore_70001 = Packet.IsStore_70001;
            IsStore_70002 = Packet.IsStore_70002;
            IsStore_70003 = Packet.IsStore_70003;
        }
    }
}
