/*
 * Sends HTTP requests to the deploy service and returns a ResutDataRequest. The object overload
 * serializes its data to JSON and hands off to the string overload. The string overload sets the
 * token and timestamp headers and, for POST only, writes the body after the literal prefix "{d:",
 * either URL-encoded or encrypted with the request timestamp. It then reads the reply as JSON and
 * decrypts Body with the reply header's timestamp. A WebException becomes a SoftFailure result;
 * any other exception reaches the caller.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using Pro.Common;
using Pro.ServicesAPI.ServicesDeploy;

namespace Pro.BidSogou.ServicesDeploy
{
    /// <summary>
    /// 请求基类
    /// </summary>
    public class RequestBase
    {


        /// <summary>
        /// 是否使用代理
        /// </summary>
        public bool IsProxy { get; set; }

        /// <summary>
        /// 请求基类
        /// </summary>
        public RequestBase()
        {
            // Proxy use is on by default; when it is off, the webproxy argument is ignored.
            this.IsProxy = true;
        }

        /// <summary>
        /// 发送请求Url
        /// </summary>
        /// <param name="method"></param>
        /// <param name="href"></param>
        /// <param name="headers"></param>
        /// <param name="data"></param>
        /// <param name="timeout"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public ResutDataRequest HttpWebRequest(
            RequestMethod method,
            string href,
            RequestHeader headers,
            object data,
            int timeout,
            Encoding encoding,
            IWebProxy webproxy,
            bool isIns)
        {
            // The whole data object is serialized, so the string overload then encodes or encrypts
            // JSON text.
            string json = MyJson.SerializeObject(data);

            return this.HttpWebRequest(method, href, headers, json, timeout, encoding, webproxy, isIns);
        }

        /// <summary>
        /// 发送请求Url
        /// </summary>
        /// <param name="method"></param>
        /// <param name="href"></param>
        /// <param name="headers"></param>
        /// <param name="data"></param>
        /// <param name="timeout"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public ResutDataRequest HttpWebRequest(
            RequestMethod method,
            string href,
            RequestHeader headers,
            string data,
            int timeout,
            Encoding encoding,
            IWebProxy webproxy,
            bool isIns)
        {
            ResutDataRequest msg = null;
            HttpWebRequest http = null;
            try
            {
                http = (HttpWebRequest)WebRequest.Create(href);
                // The timeout is in milliseconds; zero or less keeps the HttpWebRequest default.
                if (timeout > 0)
                    http.Timeout = timeout;

                http.ProtocolVersion = HttpVersion.Version11;
                http.Method = method.ToString();
                http.ContentType = "application/xml;charset=utf-8";
                // headers must not be null, since its token and timestamp values are read here.
                http.Headers.Set("HttpVersion", VersionsTools.AssemblyVersion.ToString());
                http.Headers.Set("Ellanix-Token", headers.Token);
                http.Headers.Set("Ellanix-AccessToken", headers.AccessToken);
                http.Headers.Set("Ellanix-Timestamp", headers.Timestamp.ToString());

                // With keep-alive off, each call opens a new connection.
                http.KeepAlive = false;
                if (this.IsProxy)
                    http.Proxy = webproxy;

                // Expect100Continue is off, so the body is sent at once without waiting for a 100
                // Continue reply.
                http.ServicePoint.Expect100Continue = false;

                http.ServicePoint.ConnectionLimit = int.MaxValue;
                if (method == RequestMethod.POST)
                {
                    // isIns picks the body form: plain JSON URL-encoded, or the JSON encrypted
                    // with headers.Timestamp; both get the same prefix.
                    if (isIns)
                    {
                        data = "{d:" + HttpUtility.UrlEncode(data);
                    }
                    else
                    {
                        data = MyEncryptor.Deploy.AdvKeyEncrypt(data, headers.Timestamp);
                        data = "{d:" + data;
                    }

                    // ContentLength must be the encoded byte count, not the string length, since
                    // multibyte characters take several bytes.
                    byte[] arrs = encoding.GetBytes(data);
                    http.ContentLength = arrs.Length;
                    using (Stream sm = http.GetRequestStream())
                    {
                        sm.Write(arrs, 0, arrs.Length);
                    }
                }
                using (HttpWebResponse res = (HttpWebResponse)http.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(res.GetResponseStream(), encoding))
                    {
                        String str = sr.ReadToEnd();
                        // Decryption uses the timestamp from the reply header, not the one sent;
                        // errors here are not caught below.
                        msg = MyJson.Deserialize<ResutDataRequest>(str);
                        msg.Body = MyEncryptor.Deploy.AdvKeyDecryption(msg.Body, msg.Header.Timestamp);
                    }
                }

            }
            catch (WebException ex)
            {
                // GetResponse also throws WebException for HTTP error statuses, so those end here
                // too, with the exception message in Desc.
                msg = new ResutDataRequest()
                {
                    Header = new ResutHeader()
                    {
                        Status = ResutHeader.ResutStatus.SoftFailure,
                        Desc = ex.Message
                    }
                };
            }
            return msg;
        }
    }
}
