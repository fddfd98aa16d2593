using System.Net;

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 页面请求的完成状态（RequestResult.State 的取值）
    /// </summary>
    public static class RequestState
    {
        public const WebExceptionStatus Completed = WebExceptionStatus.Success;
    }

    /// <summary>
    /// 百度页面的应答状态
    /// </summary>
    public enum BaiduRequestState
    {
        Unknown,
        Success,
        UnLogin,
        Busy,
        Error
    }
}
