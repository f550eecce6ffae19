/*
 * Holds one galaxy's table data and its per-user unlock state, and converts both to and from
 * packets. Set_Packet_Galaxy fills the table fields first. Set_Packet_User_Galaxy then applies
 * saved user state only when the packet's key matches IDX. Get_Packet_User_Galaxy writes that
 * state back and returns null while the galaxy is locked. Changing IsStore_4000x raises both
 * collect events so listeners can recompute.
 */
using System;

using DataKit;
using Mono.Math;

namespace PM_Data
{
    public class Data_Galaxy
    {
        public MaskInt IDX;
        public MaskInt Key_TextName;
        public MaskInt Key_TextDesc;
        public string _UnlockCost;
        /// <summary>
        /// Parsed form of _UnlockCost; it stays 0 until Set_Packet_Galaxy runs.
        /// </summary>
        public BigInteger UnlockCost = 0;
        public MaskBool Unlock;


        //============================================================
        //
        // 게이트 제어 이벤트
        //
        //============================================================
        public Action OnUpdateCollectCrystal;
        public Action OnUpdateCollectTimeInterval;
        public Action<float> OnWormHoleTimer;


        //============================================================
        //
        // 업데이트
        //
        //============================================================
        //특성 갱신 : 행성의 CollectCrystal, CollectMineral 갱신
        void Set_UpdateCollectCrystal()
        {
            if (null != OnUpdateCollectCrystal)
                OnUpdateCollectCrystal();
        }
        //특성 갱신: 행성의 CollectMineral 둘 다 갱신
        void Set_UpdateCollectTimeInterval()
        {
            if (null != OnUpdateCollectTimeInterval)
                OnUpdateCollectTimeInterval();
            if (null != OnUpdateCollectCrystal)
                OnUpdateCollectCrystal();
        }

        public MaskFloat Store_4000x_ElapseSec;

        MaskBool _IsStore_4000x;
        /// <summary>
        /// Events fire only on an actual change, so restoring the same value from a packet triggers
        /// no recompute. The interval event is raised before the crystal event.
        /// </summary>
        public bool IsStore_4000x { get { return _IsStore_4000x; } set { if (_IsStore_4000x != value) { _IsStore_4000x = value; Set_UpdateCollectTimeInterval(); } } }



        public void Set_Packet_Galaxy(Packet_Galaxy Packet)
        {
            IDX = Packet.IDX;
            Key_TextName = Packet.Key_TextName;
            Key_TextDesc = Packet.Key_TextDesc;
            _UnlockCost = Packet.UnlockCost;
            UnlockCost = BigInteger.Parse(_UnlockCost);
        }

        public void Set_Packet_User_Galaxy(Packet_User_Galaxy Packet)
        {
            if (null == Packet)
                return;
            // Packets for other galaxies are ignored, so IDX must already be set by
            // Set_Packet_Galaxy.
            if (Packet.Key_Galaxy != IDX)
                return;

            // Any matching packet marks the galaxy unlocked. The flag is set before IsStore_4000x,
            // so listeners fired by that setter already see it unlocked.
            Unlock = true;
            IsStore_4000x = Packet.IsStore_WormHole;
            Store_4000x_ElapseSec = Packet.WormHoleElapseSec;
            
        }

        public Packet_User_Galaxy Get_Packet_User_Galaxy()
        {
            // Locked galaxies produce no packet, so callers must handle a null result.
            if (false == Unlock)
                return null;

            Packet_User_Galaxy Packet = new Packet_User_Galaxy();
            Packet.Key_Galaxy = IDX;
            Packet.IsStore_WormHole = IsStore_4000x;
            Packet.WormHoleElapseSec = Store_4000x_ElapseSec;
            return Packet;
        }
    }
}
