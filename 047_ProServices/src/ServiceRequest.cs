using System.IO;
using ResutDataRequest = Pro.BidSogou.ServicesDeploy.ResutDataRequest;
using ResutHeader = Pro.BidSogou.ServicesDeploy.ResutHeader;
using RequestHeader = Pro.BidSogou.ServicesDeploy.RequestHeader;
using System.Net;
using System.Text;
using Pro.Common;
using Pro.ServicesAPI.ServicesDeploy;

namespace Pro.Services
{
    /// <summary>
    /// Sends MyService's requests through the deploy service client (RequestBase: encrypted body,
    /// decrypted answer) and hands back the answer's status and body.
    /// </summary>
    internal static class ServiceRequest
    {
        internal static ResponseData HttpWebRequest(RequestHeader header, RequestMethod method, string url, object data, int timeout, Encoding encoding, IWebProxy webProxy)
        {
            string text = data as string ?? (data == null ? string.Empty : MyJson.SerializeObject(data));
            ResutDataRequest answer = new RequestBase().HttpWebRequest(method, url, header, text, timeout, encoding, webProxy);
            return new ResponseData
            {
                Header = new ResponseHeader
                {
                    Status = answer.Header != null && answer.Header.Status == ResutHeader.ResutStatus.Success ? ResultEnum.Successful : ResultEnum.Failure,
                    Desc = answer.Header == null ? null : answer.Header.Desc
                },
                Body = answer.Body
            };
        }

        /// <summary>
        /// A picture the service sends (e.g. a verification code); null when it can't be had.
        /// </summary>
        internal static System.Drawing.Image HttpWebRequestImage(RequestHeader header, string url, int timeout, Encoding encoding, IWebProxy webProxy)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                if (timeout > 0)
                    request.Timeout = timeout;
                request.Headers.Set("token", header.Token);
                request.Headers.Set("accesstoken", header.AccessToken);
                request.Headers.Set("timestamp", header.Timestamp.ToString());
                if (webProxy != null)
                    request.Proxy = webProxy;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (MemoryStream stream = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(stream);
                    stream.Position = 0;
                    return new System.Drawing.Bitmap(stream);
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// An answer of the service: its status and body (JSON text).
    /// </summary>
    public class ResponseData
    {
        public ResponseHeader Header { get; set; }

        public string Body { get; set; }
    }

    public class ResponseHeader
    {
        public ResultEnum Status { get; set; }

        public string Desc { get; set; }
    }

    public enum ResultEnum
    {
        Successful,
        Failure
    }
}
