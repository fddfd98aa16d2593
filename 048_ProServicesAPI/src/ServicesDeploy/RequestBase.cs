/*
 * Sends one HTTP request with HttpWebRequest and turns the JSON reply into a ResutDataRequest. The
 * object overload serializes its data to JSON and hands off to the string overload. That overload
 * sets headers from the RequestHeader and writes a form body for POST only. It then deserializes
 * the reply and decrypts its Body with the timestamp found in the reply header. Proxy use follows
 * IsProxy, which starts true, and a WebException becomes a SoftFailure result instead of being
 * thrown.
 */
using Newtonsoft.Json;
using ResutDataRequest = Pro.BidSogou.ServicesDeploy.ResutDataRequest;
using ResutHeader = Pro.BidSogou.ServicesDeploy.ResutHeader;
using RequestHeader = Pro.BidSogou.ServicesDeploy.RequestHeader;
using System;
using System.Text;
using Pro.Common;
using System.Net;
using System.IO;

namespace Pro.ServicesAPI.ServicesDeploy
{
    public class RequestBase
    {
        #region private variable
        /// <summary>
        /// Backing field for IsProxy; the constructor sets it to true.
        /// </summary>
        private bool isProxy;
        #endregion
        #region constructor
        public RequestBase()
        {
            IsProxy = true;
        }
        #endregion
        #region property
        public bool IsProxy
        {
            get { return isProxy; }
            set { isProxy = value; }
        }
        #endregion
        #region method

        public ResutDataRequest HttpWebRequest(RequestMethod method, string href, RequestHeader headers, object data, int timeout, Encoding encoding, IWebProxy webproxy)
        {
            string strdata = MyJson.SerializeObject(data);
            return HttpWebRequest(method, href, headers, strdata, timeout, encoding, webproxy);
        }

        public ResutDataRequest HttpWebRequest(RequestMethod method, string href, RequestHeader headers, string data, int timeout, Encoding encoding, IWebProxy webproxy)
        {
            ResutDataRequest resultwsr;
            HttpWebRequest HWR = null;
            try
            {
                HWR = (HttpWebRequest)WebRequest.Create(href);
                // A zero or negative timeout leaves the HttpWebRequest default in place.
                if (timeout > 0)
                    HWR.Timeout = timeout;
                HWR.ProtocolVersion = HttpVersion.Version11;
                HWR.Method = method.ToString();
                HWR.ContentType = "application/x-www-form-urlencoded";
                HWR.AutomaticDecompression = DecompressionMethods.GZip;
                HWR.Headers.Set("Accept-Encoding", "gzip");

                HWR.Headers.Set("token", headers.Token);
                HWR.Headers.Set("accesstoken", headers.AccessToken);
                HWR.Headers.Set("timestamp", headers.Timestamp.ToString());
                // KeepAlive is off, so the connection is closed after each request.
                HWR.KeepAlive = false;
                // When IsProxy is false the webproxy argument is ignored and the request keeps its
                // default proxy.
                if (IsProxy)
                    HWR.Proxy = webproxy;
                // Expect100Continue false makes a POST send its body at once instead of waiting
                // for a 100 response.
                HWR.ServicePoint.Expect100Continue = false;
                HWR.ServicePoint.ConnectionLimit = System.Int32.MaxValue;
                // Only POST writes a body; for any other method the data argument is not sent.
                if (method == RequestMethod.POST)
                {
                    // The body is encrypted with the request timestamp and sent as a single form
                    // field named data; ContentLength is the byte count in the given encoding, not
                    // the character count.
                    data = MyEncryptor.Deploy.AdvKeyEncrypt(data, headers.Timestamp);
                    data = "data=" + data;
                    byte[] bytes_to_send = encoding.GetBytes(data);
                    HWR.ContentLength = bytes_to_send.Length;
                    using (var requestStream = HWR.GetRequestStream())
                    {
                        requestStream.Write(bytes_to_send, 0, bytes_to_send.Length);
                    }
                }

                using (HttpWebResponse response = (HttpWebResponse)HWR.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                    {
                        string resultdata = reader.ReadToEnd();
                        resultwsr = MyJson.Deserialize<ResutDataRequest>(resultdata);
                        // Decryption uses the timestamp from the reply header, not the one that
                        // was sent.
                        resultwsr.Body = MyEncryptor.Deploy.AdvKeyDecryption(resultwsr.Body, resultwsr.Header.Timestamp);
                    }
                }
            }
            catch (WebException ex)
            {
                // Only WebException is caught here; any other exception propagates to the caller.
                resultwsr = new ResutDataRequest() { Header = new ResutHeader() { Status = ResutHeader.ResutStatus.SoftFailure, Desc = ex.Message } };
            }
            return resultwsr;
        }
        #endregion

    }
}
