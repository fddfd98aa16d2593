using System.Net;

namespace Pro.Common.HttpRequest
{
    /// <summary>
    /// The outcome of a request of <see cref="HttpRequestBase"/>.
    /// </summary>
    public class RequestResult
    {
        public EWebStatus State { get; set; }

        /// <summary>
        /// Why the request failed; empty when it did not.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// The answer as text (HttpWebRequestHtml).
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// The answer as bytes (HttpWebRequestFile).
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// The cookies sent and those the server set.
        /// </summary>
        public CookieContainer Cookies { get; set; }

        /// <summary>
        /// The address that answered, after any redirects.
        /// </summary>
        public string AbsoluteUri { get; set; }
    }
}
