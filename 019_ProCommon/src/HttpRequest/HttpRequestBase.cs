using System.IO;
using System.Net;
using System.Text;
using Pro.Common.HttpRequest.Enum;

namespace Pro.Common.HttpRequest
{
    /// <summary>
    /// Sends the requests that <see cref="RequestParament"/>s describe.
    /// </summary>
    public static class HttpRequestBase
    {
        /// <summary>
        /// Sets the TLS versions every later request may use (NoSecurity leaves the setting alone) and whether POSTs
        /// first wait for "100 Continue".
        /// </summary>
        public static void SetSecurityProtocol(ESecurityProtocolType type, bool expect100Continue)
        {
            ServicePointManager.Expect100Continue = expect100Continue;
            var protocol = type switch
            {
                ESecurityProtocolType.TLS_SSL => SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12,
                ESecurityProtocolType.SSL => SecurityProtocolType.Ssl3,
                ESecurityProtocolType.TLS => SecurityProtocolType.Tls,
                ESecurityProtocolType.TLS12 => SecurityProtocolType.Tls12,
                _ => (SecurityProtocolType?)null
            };
            if (protocol == null)
            {
                return;
            }

            try
            {
                ServicePointManager.SecurityProtocol = protocol.Value;
            }
            catch (NotSupportedException)
            {
                // SSL 3.0 is no longer offered by this runtime: the system's choice stays.
            }
        }

        /// <summary>
        /// A request set up from parament, its body (Data) already written; the caller reads the answer.
        /// </summary>
        public static HttpWebRequest GetHttpRequest(RequestParament parament)
        {
            return CreateRequest(parament, new CookieContainer());
        }

        /// <summary>
        /// Sends the request, trying up to retryTimes times while it fails (a 404 is not retried), and gives the
        /// answer as text in the result's Html.
        /// </summary>
        public static RequestResult HttpWebRequestHtml(RequestParament parament, int retryTimes = 1)
        {
            return Send(parament, retryTimes, (response, result) =>
            {
                var encoding = GetEncoding(response.CharacterSet);
                using var reader = new StreamReader(response.GetResponseStream(), encoding);
                result.Html = reader.ReadToEnd();
            });
        }

        /// <summary>
        /// Like <see cref="HttpWebRequestHtml"/>, but gives the answer as bytes in the result's Data.
        /// </summary>
        public static RequestResult HttpWebRequestFile(RequestParament parament, int retryTimes = 1)
        {
            return Send(parament, retryTimes, (response, result) =>
            {
                using var stream = response.GetResponseStream();
                using var memory = new MemoryStream();
                stream.CopyTo(memory);
                result.Data = memory.ToArray();
            });
        }

        private static RequestResult Send(RequestParament parament, int retryTimes, Action<HttpWebResponse, RequestResult> read)
        {
            var result = new RequestResult();
            for (var attempt = 0; attempt < Math.Max(1, retryTimes); attempt++)
            {
                var cookies = new CookieContainer();
                result = new RequestResult { Cookies = cookies };
                try
                {
                    var request = CreateRequest(parament, cookies);
                    using var response = (HttpWebResponse)request.GetResponse();
                    result.AbsoluteUri = response.ResponseUri.AbsoluteUri;
                    read(response, result);
                    result.State = EWebStatus.WebOK;
                    return result;
                }
                catch (WebException e)
                {
                    result.ErrorMessage = e.Message;
                    var status = (e.Response as HttpWebResponse)?.StatusCode;
                    result.State = e.Status == WebExceptionStatus.Timeout ? EWebStatus.EWebReqTimeout
                        : status == HttpStatusCode.NotFound ? EWebStatus.NotFoundHtml
                        : status == HttpStatusCode.Unauthorized ? EWebStatus.CookieExpire
                        : EWebStatus.EWebResError;
                    e.Response?.Dispose();
                    if (result.State == EWebStatus.NotFoundHtml)
                    {
                        return result;
                    }
                }
                catch (Exception e) when (e is IOException or UriFormatException or NotSupportedException or InvalidOperationException)
                {
                    result.ErrorMessage = e.Message;
                    result.State = EWebStatus.EWebResError;
                }
            }

            return result;
        }

        private static HttpWebRequest CreateRequest(RequestParament parament, CookieContainer cookies)
        {
            if (parament.OpenSecurityProtocol)
            {
                ServicePointManager.SecurityProtocol = parament.SecurityProtocol;
            }

            var request = (HttpWebRequest)WebRequest.Create(parament.Url);
            request.Method = parament.Method == RequestMethod.POST ? "POST" : parament.Method == RequestMethod.HEAD ? "HEAD" : "GET";
            request.Timeout = parament.TimeOut;
            request.ReadWriteTimeout = parament.TimeOut;
            request.ProtocolVersion = parament.HttpwebVersion;
            request.KeepAlive = parament.KeepAlive;
            request.ServicePoint.Expect100Continue = parament.Expect100Continue;
            request.UserAgent = RequestHead.PCUserAgent;
            if (!HttpRequestConfig.IsProxyOpen)
            {
                request.Proxy = null;
            }

            foreach (var name in parament.Headers.AllKeys)
            {
                request.Headers.Set(name, parament.Headers[name]);
            }

            if (!string.IsNullOrEmpty(parament.ContentType))
            {
                request.ContentType = parament.ContentType;
            }

            if (parament.Cookies != null)
            {
                cookies.Add(request.RequestUri, parament.Cookies);
            }

            request.CookieContainer = cookies;
            if (parament.Data != null && request.Method != "GET" && request.Method != "HEAD")
            {
                request.ContentLength = parament.Data.Length;
                using var body = request.GetRequestStream();
                body.Write(parament.Data, 0, parament.Data.Length);
            }

            return request;
        }

        private static Encoding GetEncoding(string characterSet)
        {
            try
            {
                return string.IsNullOrEmpty(characterSet) ? Encoding.UTF8 : Encoding.GetEncoding(characterSet.Trim('"'));
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }
    }
}
