using System.Net;

namespace Pro.ProBiddingAd.Common
{
    /// <summary>
    /// State starts as Success and is changed only by a WebException. Location holds the server's
    /// status code read from the response headers.
    /// </summary>
    public class RequestResult
    {
        public RequestResult()
        {
            Cookies = new CookieContainer();
            SetCookies = new CookieCollection();
        }
        /// <summary>
        /// ConnectFailure = 2, //连接失败
        /// ProtocolError = 7,  //协议错误
        /// ReceiveFailure = 3, //收取失败
        /// SecureChannelFailure = 10,//加密通道失败
        /// SendFailure = 4, //发送失败
        /// Success = 0, //成功
        /// Timeout = 14, //返回时间超时
        /// UnknownError = 16, //未知错误
        /// ServerProtocolViolation = 11,
        /// RequestCanceled=6,  //请求取消
        /// </summary>
        public WebExceptionStatus State { get; set; }
        public CookieContainer Cookies { get; set; }
        public CookieCollection SetCookies { get; set; }
        public string Html { get; set; }
        public string Location { get; set; }
    }
}
