using System.Net;
using System.Text;

namespace Pro.Common
{
    /// <summary>
    /// Plain GET and form POST requests that hand back the server's answer (the caller disposes it).
    /// </summary>
    public static class HttpWebResponseUtility
    {
        /// <summary>
        /// GET url; timeout in milliseconds and userAgent are optional, cookies are sent and collect the answer's.
        /// </summary>
        public static HttpWebResponse CreateGetHttpResponse(string url, int? timeout, string userAgent, CookieContainer cookies)
        {
            var request = CreateRequest(url, "GET", timeout, userAgent, cookies);
            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// POST the parameters to url as a form (application/x-www-form-urlencoded), encoded with requestEncoding.
        /// </summary>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, int? timeout,
            string userAgent, Encoding requestEncoding, CookieContainer cookies)
        {
            var request = CreateRequest(url, "POST", timeout, userAgent, cookies);
            request.ContentType = "application/x-www-form-urlencoded";
            if (parameters != null && parameters.Count > 0)
            {
                var form = string.Join("&", parameters.Select(p => p.Key + "=" + WebUtility.UrlEncode(p.Value)));
                var data = (requestEncoding ?? Encoding.UTF8).GetBytes(form);
                request.ContentLength = data.Length;
                using var body = request.GetRequestStream();
                body.Write(data, 0, data.Length);
            }

            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// A new container holding every cookie of cookies, each made to belong to domain, so that they are sent to
        /// that host too.
        /// </summary>
        public static CookieContainer ResetCookie(CookieContainer cookies, string domain)
        {
            var result = new CookieContainer();
            if (cookies == null)
            {
                return result;
            }

            foreach (Cookie cookie in cookies.GetAllCookies())
            {
                result.Add(new Cookie(cookie.Name, cookie.Value, cookie.Path, domain));
            }

            return result;
        }

        private static HttpWebRequest CreateRequest(string url, string method, int? timeout, string userAgent, CookieContainer cookies)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (timeout.HasValue)
            {
                request.Timeout = timeout.Value;
            }

            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }

            request.CookieContainer = cookies ?? new CookieContainer();
            return request;
        }
    }
}
