/*
 * Extends WebClient so every request it builds gets a settable timeout, and declares a class
 * holding an integer result code.
 */
using System;
using System.Net;

namespace NetworkKit
{
    public class ResultArgment
    {
        public int ResultCode;
    }
    public class NetworkWebClient : WebClient
    {
        public int Timeout { get; set; } = 100000; // WebRequest's own default, in milliseconds

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            // The property is read as each request is built, so a new value applies only to
            // requests started afterwards.
            request.Timeout = this.Timeout;
            return request;
        }
    }
}
