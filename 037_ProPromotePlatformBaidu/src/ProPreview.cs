using StandIns.Baidu;

namespace Pro.PromotePlatformBaidu.ProPreview
{
    /// <summary>
    /// 推广预览请求：关键词、设备、地域、百度账户与密码、用户 ID 与账户 ID
    /// </summary>
    public class ReqBaiduPreview
    {
        public string[] ks { get; set; }
        public int d { get; set; }
        public int r { get; set; }
        public string a { get; set; }
        public string p { get; set; }
        public long ui { get; set; }
        public long ai { get; set; }
    }

    public enum EResHeaderStatus
    {
        Sucess = 0,
        Failure = 1
    }

    public class ResFailure
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    public class ResHeader
    {
        public EResHeaderStatus Status { get; set; }
        public object Data { get; set; }
        public ResFailure Failure { get; set; }
    }

    /// <summary>
    /// 预览服务的应答：Body 为 SearchResultBean 数组的 JSON
    /// </summary>
    public class ResponseData
    {
        public ResHeader Header { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// 推广预览服务（平台上的预览，经 BaiduAdPlatform）
    /// </summary>
    public class MyServiceContent
    {
        public ResponseData BaiduPreview(ReqBaiduPreview request)
        {
            if (!BaiduAdPlatform.Logon(request.a, request.p))
            {
                return new ResponseData() { Header = new ResHeader() { Status = EResHeaderStatus.Failure, Failure = new ResFailure() { code = 1014, message = "无效的配额登录账户" } } };
            }
            return new ResponseData() { Header = new ResHeader() { Status = EResHeaderStatus.Sucess }, Body = BaiduAdPlatform.PreviewJson(request.ks, request.d) };
        }
    }
}
