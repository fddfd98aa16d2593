/*
 * Server reply to an HTTP request whose Body is text; RequestBase fills it from JSON and then
 * replaces it with the decrypted form.
 */
using System;

namespace Pro.BidSogou.ServicesDeploy
{
    /// <summary>
    /// 服务器响应HTTP请求
    /// </summary>
    [Serializable]
    public class ResutDataRequest
    {
        private ResutHeader hd;

        public ResutHeader Header
        {
            get { return hd; }
            set { hd = value; }
        }

        public string Body
        {
            get { return bd; }
            set
            {
                bd = value;
            }
        }

        private string bd;

        /// <summary>
        /// 响应
        /// </summary>
        public ResutDataRequest()
        {
            // Only the header is created up front, so Body stays null until it is set.
            this.Header = new ResutHeader();
        }
   
    }
}
