/*
 * Wraps one remote preview call. Apis builds an authenticated request header, posts a preview
 * request to a configurable domain, and turns the response body into a list of preview results.
 * Header() stamps each call with a current millisecond timestamp, encrypts the access token with
 * that timestamp, and adjusts the proxy setting on the shared request object before the post goes
 * out. The request domain is static, so SetReqDmain affects every Apis instance and every later
 * call. The remaining classes are serializable data holders: request payloads, the authentication
 * header, a result header with status codes and failures, and the preview result with its ad
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.ServicesAPI.ServicesDeploy;

namespace Pro.BidSogou.ServicesDeploy
{
    public class Apis
    {
        #region 必要参数
        /// <summary>
        /// Shared by all instances. Endpoint paths are appended directly, so the domain must end
        /// with '/'. Without the trailing slash, "sogou/preview" runs straight into the host name.
        /// </summary>
        private static string s_strReqDmain = "https://ef-sdkadapter.sogou/";
        #endregion

        #region Fields
        private RequestHeader mHeader;
        /// <summary>
        /// The one request object reused for every call on this instance. Header() writes its
        /// IsProxy flag, so that setting carries over from one call to the next.
        /// </summary>
        private RequestBase mRequest;
        #endregion

        #region 构造函数
        public Apis()
        {
            mHeader = new RequestHeader();
            mRequest = new RequestBase();
            // Token and AccessToken have private setters and are assigned only here, so every
            // header this instance builds carries these two values.
            Token = "<TOKEN>";
            AccessToken = "<ACCESS_TOKEN>";
        }
        #endregion

        #region 接口配置方法
        /// <summary>
        /// 设置:请求域名
        /// </summary>
        /// <param name="strReqDmain">请控制在最大长度256</param>
        public void SetReqDmain(string strReqDmain)
        { s_strReqDmain = strReqDmain; }
        #endregion

        #region 接口鉴权参数
        public string Token { get; private set; }

        public string AccessToken { get; private set; }
        #endregion

        #region 基础使用参数
        private IWebProxy Proxy { get; set; }
        /// <summary>
        /// 设置:访问是否要用代理
        /// </summary>
        private bool IsProxy
        {
            set { mRequest.IsProxy = value; }
            get { return mRequest.IsProxy; }
        }
        #endregion

        #region 共用方法
        /// <summary>
        /// 获取:请求头
        /// </summary>
        public RequestHeader Header()
        {
            // A new header is built on every call, so each request gets its own timestamp.
            RequestHeader header = new RequestHeader();
            header.Token = Token;
            header.Timestamp = MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
            // The access token is encrypted with the same timestamp that is sent in the header, so
            // the two must stay paired. Recomputing the timestamp after this line would leave them
            // mismatched.
            header.AccessToken = MyEncryptor.Deploy.AdvKeyEncrypt(AccessToken, header.Timestamp);

            // Building a header has a side effect: it resets the proxy mode on mRequest from the
            // global HttpRequestConfig flag.
            if (HttpRequestConfig.IsProxyOpen)
            {
                IsProxy = false;//回归为配置
            }
            else
            {
                IsProxy = true;
                Proxy = null;//去除配置项
            }
            return header;
        }
        #endregion

        #region 请求-->预览接口
        /// <summary>
        /// 请求接口:预览广告
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public ResutData GetPreview(ReqSogouPreview content)
        {
            string strUrl = s_strReqDmain + "sogou/preview";
            // C# evaluates arguments left to right, so Header() runs before Proxy is read. Any
            // proxy change it makes therefore applies to this same request. The value 20000 is
            // passed to HttpWebRequest unchanged.
            var sogouresut = mRequest
                .HttpWebRequest(RequestMethod.POST, strUrl, Header(), content, 20000, Encoding.UTF8, Proxy, false);
            ResutData resutData = new ResutData();
            resutData.Header = sogouresut.Header;
            // An empty body and the literal "{}" both give a null Body, so callers must null-check
            // it before reading the list. Any other body is parsed as a JSON array of MPreview.
            if (sogouresut.Body == "{}" || string.IsNullOrEmpty(sogouresut.Body))
                resutData.Body = null;
            else
                resutData.Body = MyJson.Deserialize<List<MPreview>>(sogouresut.Body);
            return resutData;
        }
        #endregion
    }

    #region 响应数据

    [Serializable]
    public class ResutHeader
    {
        #region 枚举
        public enum ResutStatus
        {
            /// <summary>
            /// 结果：成功
            /// </summary>
            Success = 0,
            /// <summary>
            /// OK is an alias with the same value 0, so testing Status against OK is the same as
            /// testing against Success.
            /// </summary>
            OK = Success,
            /// <summary>
            /// 结果：部分成功
            /// </summary>
            SuccessWithFailure = 1,
            /// <summary>
            /// 结果：失败
            /// </summary>
            Failure = 2,
            /// <summary>
            /// 结果：系统错误
            /// </summary>
            SystemFailure = 3,
            /// <summary>
            /// 结果：软性失败
            /// </summary>
            SoftFailure = 4
        }
        #endregion

        #region 构造函数
        public ResutHeader()
        {
            // A new header starts as Success, so a caller has to set any other status explicitly.
            Status = ResutStatus.Success;
            // Counts ticks since 1970-01-01 08:00:00 on the local clock and converts them to
            // milliseconds. For example, one second after that moment is 10,000,000 ticks, which
            // gives a Timestamp of 1000.
            TimeSpan ts = new TimeSpan(System.DateTime.Now.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks);
            Timestamp = (long)ts.TotalMilliseconds;
        }
        #endregion

        #region 支撑类
        /// <summary>
        /// One entry of Falures, holding a numeric code, a message and a position string.
        /// </summary>
        public class ResutFalure
        {
            public long Code { get; set; }
            public string Mess { get; set; }
            public string Positon { get; set; }
        }
        #endregion

        #region 返回头
        public ResutStatus Status { get; set; }
        public long Timestamp { get; set; }//发送当前时间的时间戳，用于检验时间。
        /// <summary>
        /// Oprs, Oprtime and Succ get no value in the constructor, so they stay 0 until assigned.
        /// </summary>
        public int Oprs { get; set; }
        public int Oprtime { get; set; }
        public int Succ { get; set; }
        public string Desc { get; set; }
        public ResutFalure[] Falures { get; set; }
        #endregion
    }

    #endregion

    /// <summary>
    /// A plain serializable payload with no logic. The empty constructor leaves AID, BA and AS at 0
    /// and every string null.
    /// </summary>
    [Serializable]
    public class ReqSogou
    {
        #region 构造函数
        public ReqSogou()
        {

        }
        #endregion

        #region 请求消息头
        /// <summary>
        /// 请求创意id
        /// </summary>
        public long AID { get; set; }
        /// <summary>
        /// 用户登录名
        /// </summary>
        public string LN { get; set; }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string P { get; set; }
        /// <summary>
        /// 广告名称
        /// </summary>
        public string AN { get; set; }
        /// <summary>
        /// 报价（单位：元）
        /// </summary>
        public decimal BA { get; set; }
        /// <summary>
        /// （广告位规格）
        /// </summary>
        public int AS { get; set; }
        /// <summary>
        /// 展示监控url
        /// </summary>
        public string AT { get; set; }
        /// <summary>
        /// 创意文件创编路径
        /// </summary>
        public string ST { get; set; }
        /// <summary>
        /// 视频上传图片的返回参数字段（视频进行封面的时候传）
        /// </summary>
        public string RT { get; set; }
        #endregion
    }

    /// <summary>
    /// The payload that GetPreview posts. The constructor sets nothing, so ui, ai, d and r stay 0,
    /// and a, p and ks stay null, unless the caller fills them.
    /// </summary>
    [Serializable]
    public class ReqSogouPreview
    {
        #region 构造函数
        public ReqSogouPreview()
        {

        }
        #endregion

        #region 请求消息头
        /// <summary>
        /// 系统时间戳（ms）
        /// </summary>
        public long ui { get; set; }
        /// <summary>
        /// 广告主帐号ID（自媒体填 0）
        /// </summary>
        public long ai { get; set; }
        /// <summary>
        /// 广告主类型广告类型（0—普通图片，1—普通文字，99--硬广）
        /// </summary>
        public int d { get; set; }
        /// <summary>
        /// 区域位置（0--全部，1—右侧顶部，2—右侧中部，4—左侧顶部，5—左侧上中，6—左侧上，7—左侧中，8—左侧下，9—左侧变形ad下）
        /// </summary>
        public int r { get; set; }
        /// <summary>
        /// 广告主帐号名
        /// </summary>
        public string a { get; set; }
        /// <summary>
        /// 待计算摘要
        /// </summary>
        public string p { get; set; }
        /// <summary>
        /// 广告materials标签 图片类型：生成的base64位code值
        /// 文字链类型：文字连接内容
        /// </summary>
        public string[] ks { get; set; }
        /// <summary>
        /// pc端后装，false- 搜索框旁，true 直接替换至搜索框导航
        /// </summary>
        public bool h { get; set; }
        #endregion
    }

    #region 返回消息
    /// <summary>
    /// Apis.Header() sets all three properties together. Token and AccessToken come from the
    /// instance, and AccessToken is encrypted against Timestamp.
    /// </summary>
    [Serializable]
    public class RequestHeader
    {
        #region 构造函数
        public RequestHeader()
        {

        }
        #endregion

        #region 请求头数据
        /// <summary>
        /// (api鉴权的唯一凭证)
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 是动态计算的值，（api调用方根据token生成的'访问token'）
        /// </summary>
        public string AccessToken { get; set; }
        /// <summary>
        /// 请求发送时的时间戳
        /// </summary>
        public long Timestamp { get; set; }
        #endregion
    }

    [Serializable]
    public class MPreview
    {
        #region 构造函数
        public MPreview()
        {
            // Only _html and _receiptNumber get defaults. _keyword and the three ad lists stay
            // null until set, so code reading k, left, leftb or right must handle null.
            _html = string.Empty;
            _receiptNumber = 0;
        }
        #endregion

        private long _receiptNumber;
        private string _keyword;
        
        private List<MPreviewItem> _rightAds;
        private List<MPreviewItem> _topAds;
        private List<MPreviewItem> _bottomAds;
        private string _html;
        public long n
        {
            get
            {
                return _receiptNumber;
            }
            set
            {
                _receiptNumber = value;
            }
        }
        public string k
        {
            get
            {
                return _keyword;
            }
            set
            {
                _keyword = value;
            }
        }
        /// <summary>
        /// left reads and writes _topAds, and leftb reads and writes _bottomAds, so the property
        /// and field names do not line up. Any change to either pair must follow this mapping.
        /// </summary>
        public List<MPreviewItem> left
        {
            get
            {
                return _topAds;
            }
            set
            {
                _topAds = value;
            }
        }

        public List<MPreviewItem> leftb
        {
            get
            {
                return _bottomAds;
            }
            set
            {
                _bottomAds = value;
            }
        }

        public List<MPreviewItem> right
        {
            get
            {
                return _rightAds;
            }
            set
            {
                _rightAds = value;
            }
        }

        /// <summary>
        /// On a new instance h returns an empty string rather than null, and stays that way until a
        /// caller assigns another value.
        /// </summary>
        public string h
        {
            get
            {
                return _html;
            }
            set
            {
                _html = value;
            }
        }

    }
    #endregion
}
