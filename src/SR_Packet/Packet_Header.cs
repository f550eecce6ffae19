using System;

namespace SR_Packet
{
    /// <summary>
    /// Base of every request and response. Result is 1 on success and -1 or lower on failure.
    /// RecTime is nullable because the server fills it in.
    /// </summary>
    [Serializable]
    public class Packet_Header
    {
        /// <summary>
        /// 성공:1, 실패:-1이하 응답 결과값
        /// </summary>
        public Int32 Result;

        /// <summary>
        /// 응답/요청시 서버에서 자동으로 설정할 수신시간
        /// </summary>
        public Nullable<DateTime> RecTime;

        /// <summary>
        /// 플랫폼 앱스토어 종류 
        /// </summary>
        public E_Platform Platform;

        /// <summary>
        /// 클라이언트I 버전정보
        /// </summary>
        public String ClientVersion;

        /// <summary>
        /// 게임버전정보 
        /// </summary>
        public Int64 GameVersion;
    }
}
