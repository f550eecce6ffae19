using System;

namespace SR_Packet
{
    /// <summary>
    /// Response that tells the client whether the user is blocked. IsBlock is true when the user is
    /// blocked.
    /// </summary>
    [Serializable]
    public class Ack_UserState : Packet_Header
    {
        /// <summary>
        /// 유저 차단 상태 응답 리턴값, true 이면 차단
        /// </summary>
        public Boolean IsBlock;
    }
}
