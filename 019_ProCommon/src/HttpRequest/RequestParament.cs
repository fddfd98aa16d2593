using System.Net;
using Pro.Common.HttpRequest.Enum;

namespace Pro.Common.HttpRequest
{
    /// <summary>
    /// Everything <see cref="HttpRequestBase"/> needs to send one request.
    /// </summary>
    public class RequestParament
    {
        public RequestParament(string url, RequestMethod method)
        {
            Url = url;
            Method = method;
        }

        public string Url { get; set; }

        public RequestMethod Method { get; set; }

        /// <summary>
        /// Milliseconds to wait for the answer (and for each read of it).
        /// </summary>
        public int TimeOut { get; set; } = 100000;

        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();

        public Version HttpwebVersion { get; set; } = HttpVersion.Version11;

        public string ContentType { get; set; }

        public bool Expect100Continue { get; set; }

        public bool KeepAlive { get; set; } = true;

        /// <summary>
        /// When true, <see cref="SecurityProtocol"/> is made the process's TLS setting before the request is sent.
        /// </summary>
        public bool OpenSecurityProtocol { get; set; }

        public SecurityProtocolType SecurityProtocol { get; set; } = SecurityProtocolType.SystemDefault;

        /// <summary>
        /// The body sent with the request (none when null).
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Cookies sent with the request.
        /// </summary>
        public CookieCollection Cookies { get; set; }
    }
}
