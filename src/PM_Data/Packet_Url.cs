using System;

namespace PM_Data
{
    /// <summary>
    /// One website link, with its type given by E_UrlType.
    /// </summary>
    [Serializable]
    public class Packet_Url
    {
        /// <summary>
        /// 웹 사이트 URL 유형
        /// </summary>
        public E_UrlType UrlType;

        /// <summary>
        /// 웹 사이트 URL 
        /// </summary>
        public String Url;
    }
}
