using System;

namespace PM_Data
{
    /// <summary>
    /// Galaxy table row. IDX is the row key that Packet_Planet.Key_Galaxy refers to. UnlockCost is
    /// a list stored as a string.
    /// </summary>
    [Serializable]
    public class Packet_Galaxy
    {
        /// <summary>
        /// 로우 IDX 
        /// </summary>
        public Int32 IDX;

        /// <summary>
        /// 행성 이름의 로컬라이징 스트링 키 
        /// </summary>
        public Int32 Key_TextName;

        /// <summary>
        /// 행성 정보의 로컬라이징 스트링 키 
        /// </summary>
        public Int32 Key_TextDesc;

        /// <summary>
        /// 해금 비용 리스트
        /// </summary>
        public String UnlockCost;
    }
}
