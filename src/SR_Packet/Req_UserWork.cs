/*
 * A request that carries a user key, a login value and account data on top of the shared header.
 * Set_UserWork copies another request's identity and version fields into this one.
 */
using System;

namespace SR_Packet
{
    [Serializable]
    public class Req_UserWork : Packet_Header
    {
        public String Key_User;

        /// <summary>
        /// 계정 암호화 Uid 값
        /// </summary>
        public Int64 LoginValue;

        /// <summary>
        /// 계정 데이터
        /// </summary>
        public Packet_UserData Account;



        public Req_UserWork Set_UserWork(Req_UserWork UserWork, Boolean AddUserInfo=false)
        {
            this.Key_User = UserWork.Key_User;
            this.LoginValue = UserWork.LoginValue;
            this.Platform = UserWork.Platform;
            this.ClientVersion = UserWork.ClientVersion;
            this.GameVersion = UserWork.GameVersion;
            // Result and RecTime are never copied. Account is taken only when AddUserInfo is true
            // and is otherwise left as it was.
            if(AddUserInfo == true)
                this.Account = UserWork.Account;
            return this;
        }
    }
}
