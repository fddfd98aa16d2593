/*
 * Reports a keyword bid snapshot to a remote collector in two HTTP POSTs. SendBidData first builds
 * identifying headers (GUID, an encrypted access token and a millisecond timestamp) and asks the
 * pre-validation endpoint whether sending is allowed. Only on a "0" answer does it append keyword,
 * network, region, device, domains and price headers to the same list and post the HTML bytes as
 * the body. Both calls go through HttpWebRequest, whose RequestResult carries the server's status
 * header in Location. The outcome of the permission check is published in the static SendProState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.Model;
using Pro.Common;
using System.Net;
using System.IO;
using Pro.Log;
using HttpWebRequestHead = Pro.PromotePlatformSogou.MyHttpWebRequestHead;
using System.Web;

namespace Pro.ProBiddingAd.Common
{
    public class MiredorBidBase
    {
        private static string PreValidURL = "http://collector.example/ClientServlet/israke";
        private static string SendURL = "http://collector.example/ClientServlet/rake";

        private static Encoding myEncoding = Encoding.GetEncoding("utf-8");
        private static string akey = "YOUR_A_KEY";
        private static string bkey = "YOUR_B_KEY";
        private static string tokenkey = "YOUR_TOKEN_KEY";


        /// <summary>
        /// Static, so it is shared by every instance and reflects the most recent permission check
        /// from any of them; a later failed send does not change it.
        /// </summary>
        public static SendProState SendProState = SendProState.none;

        public void SendBidData(BidPara myBidPara)
        {
            try
            {
                if (myBidPara == null)
                    return;
                // One timestamp feeds both the token and the ts header, and the same header list
                // is reused for both requests, so the permission check and the send carry
                // identical credentials.
                var timestamp = MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
                var headerList = GetIsCanSendPara(myBidPara, timestamp);

                // A non-Success status or a "1" reply stops here. Any other reply makes
                // IsCanSendData throw, and the catch below logs that without changing
                // SendProState.
                if (!IsCanSendData(headerList))
                {
                    SendProState = SendProState.DisSend;
                    return;
                }
                else
                {
                    SendProState = SendProState.CanSend;
                    AddSendPara(myBidPara, headerList);
                    var retent = HttpWebRequest(headerList, SendURL, myBidPara.Html, "POST");

                    if (retent.State != WebExceptionStatus.Success)
                    {
                        MyLog.Bidding.Print.Error("向服务端发送数据时失败,返回状态：" + retent.State);
                        return;
                    }
                    // A missing status header counts as neither success nor failure and nothing is
                    // logged; "0" means the server accepted the data.
                    if (string.IsNullOrEmpty(retent.Location))
                        return;
                    if (retent.Location == "0")
                    {

                        MyLog.Bidding.Print.Debug("向服务端发送数据成功,返回状态：" + retent.State);
                        return;
                    }
                    else
                    {
                        MyLog.Bidding.Print.Error("获取服务端发送数据时失败,返回代码：" + retent.Location);
                        return;
                    }
                }

            }
            catch (Exception e)
            {
                MyLog.Bidding.Print.Error("向服务端发送数据时失败:" + e.Message, e);
            }
        }

        private List<KeyValue> GetIsCanSendPara(BidPara myBidPara, Int64 timestamp)
        {
            List<KeyValue> headerList = new List<KeyValue>() {
            new KeyValue(){Key="GUID",Value=myBidPara.GUID},
             new KeyValue(){Key="accessToken",Value=MyEncryptor.AdvKeyEncrypt(tokenkey, akey, bkey,timestamp)},
                  new KeyValue(){Key="ts",Value=timestamp},

            };
            return headerList;
        }
        private void AddSendPara(BidPara myBidPara, List<KeyValue> headerList)
        {

            // Keyword and domains are URL-encoded as UTF-8 because they travel as header values;
            // NetType is sent as its enum name in upper case.
            headerList.Add(new KeyValue() { Key = "keyword", Value = HttpUtility.UrlEncode(myBidPara.Keyword, myEncoding) });
            headerList.Add(new KeyValue() { Key = "network", Value = myBidPara.NetType.ToString().ToUpper() });
            headerList.Add(new KeyValue() { Key = "region", Value = myBidPara.Region });
            headerList.Add(new KeyValue() { Key = "device", Value = myBidPara.Device });

            // Joins the non-empty domains with commas. For ["a.com", "", "b.com"] the loop gives
            // "a.com,b.com," and the last comma is cut, leaving "a.com,b.com". With no usable
            // items the string stays empty, LastIndexOf gives -1 and nothing is cut.
            var domains = string.Empty;
            if (myBidPara.Domains != null)
            {
                foreach (var item in myBidPara.Domains)
                {
                    if (!string.IsNullOrEmpty(item))
                        domains += item + ",";
                }
                int index = domains.LastIndexOf(",");
                if (index >= 0)
                    domains = domains.Substring(0, index);
            }
            headerList.Add(new KeyValue() { Key = "domains", Value = HttpUtility.UrlEncode(domains, myEncoding) });
            headerList.Add(new KeyValue() { Key = "price", Value = myBidPara.keywordPrice });


        }
        /// <summary>
        /// Maps the server's reply to a permission. A transport failure or "1" means no and "0"
        /// means yes. Anything else, a missing header included, throws.
        /// </summary>
        private bool IsCanSendData(List<KeyValue> headerList)
        {

            var retent = HttpWebRequest(headerList, PreValidURL, null, "POST");

            if (retent.State != WebExceptionStatus.Success)
                return false;
            if (retent.Location == "0")
                return true;
            if (retent.Location == "1")
                return false;

            throw new Exception("服务端API：[" + PreValidURL + "]返回错误的发送许可信息[" + retent.Location + "]");
        }
        /// <summary>
        /// Performs one request and never throws for a WebException; the failure status and any
        /// error body are stored in the result instead, while other exceptions reach the caller.
        /// timeout is in milliseconds, so the default 50000 is 50 seconds, and zero or less keeps
        /// the library default.
        /// </summary>
        private RequestResult HttpWebRequest(List<KeyValue> headerList, string href, byte[] data, string Method, CookieCollection cookies = null, int timeout = 50000)
        {
            // Raises the process-wide connection limit by 500 per call until it reaches 1000 or
            // more: 2 becomes 502, then 1002, and after that it stays.
            if (ServicePointManager.DefaultConnectionLimit < 1000)
                ServicePointManager.DefaultConnectionLimit += 500;
            RequestResult rr = new RequestResult();
            rr.State = WebExceptionStatus.Success;
            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(href);
                if (timeout > 0) request.Timeout = timeout;
                request.ProtocolVersion = HttpVersion.Version11;
                request.Method = Method;
                request.ContentType = "application/x-www-form-urlencoded;charset=gb2312";
                request.Headers.Set("Accept-Language", "zh-CN");
                request.Headers.Set("Accept-Encoding", "gzip");
                if (headerList != null)
                {
                    foreach (var item in headerList)
                    {
                        request.Headers.Set(item.Key.ToString(), item.Value.ToString());
                    }
                }

                request.KeepAlive = false;
                HttpWebRequestHead head = HttpWebRequestHead.GetHeader;
                request.Accept = head.Accept;
                request.UserAgent = head.UserAgent;
                request.Proxy = null;
                request.ServicePoint.Expect100Continue = false;
                request.ServicePoint.ConnectionLimit = int.MaxValue;
                //cookie container
                if (cookies != null)
                {
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(cookies);
                }
                // The body is written only when data is given; the permission check passes null
                // and so posts no body.
                if (data != null)
                {
                    request.ContentLength = data.Length;
                    using (Stream streamReq = request.GetRequestStream())
                    {
                        streamReq.Write(data, 0, data.Length);
                    }
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    rr.Cookies = request.CookieContainer;
                    if (response.Cookies.Count > 0)
                        rr.SetCookies.Add(response.Cookies);
                    // The status is read from the first of these headers that is present, in the
                    // order recieve, saveStatus, Location. Callers compare it with "0" and "1".
                    if (response.Headers.AllKeys.Contains("recieve"))
                        rr.Location = response.Headers["recieve"];
                    else if (response.Headers.AllKeys.Contains("saveStatus"))
                        rr.Location = response.Headers["saveStatus"];
                    else
                        rr.Location = response.Headers["Location"];
                    rr.Html = getResponseHtml(Method, response, myEncoding);

                }


            }
            catch (WebException ex)
            {
                rr.Html = getResponseHtml(Method, ex.Response, myEncoding);
                rr.State = ex.Status;
            }
            return rr;
        }

        /// <summary>
        /// A HEAD request, or a null response such as a WebException with no reply, yields an empty
        /// string. Gzip bodies are inflated through MyCompression; other bodies are read directly
        /// with the given encoding.
        /// </summary>
        private static string getResponseHtml(string method, WebResponse response, Encoding encoding)
        {
            if (method == "HEAD")
                return string.Empty;
            string respHtml = string.Empty;
            if (response != null)
            {
                if (string.Equals(response.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                    respHtml = MyCompression.UnMakeGZipToString(response.GetResponseStream(), encoding);
                else
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                    {
                        respHtml = reader.ReadToEnd();
                    }
                }
            }
            return respHtml;
        }

    }

    /// <summary>
    /// Input to SendBidData. GUID goes out with the permission check, the other fields only with
    /// the send, and Html is posted as the raw request body.
    /// </summary>
    public class BidPara
    {
        public string GUID { get; set; }
        public string Keyword { get; set; }
        /// <summary>
        /// 大写
        /// </summary>
        public DBType NetType { get; set; }
        /// <summary>
        /// 省市区
        /// </summary>
        public string Region { get; set; }
        /// <summary>
        /// 二进制
        /// </summary>
        public byte[] Html { get; set; }
        /// <summary>
        /// 数字
        /// </summary>
        public int Device { get; set; }
        public List<string> Domains { get; set; }
        /// <summary>
        /// 关键词当前平均排名价格,
        /// </summary>
        public double keywordPrice { get; set; }
    }
}
