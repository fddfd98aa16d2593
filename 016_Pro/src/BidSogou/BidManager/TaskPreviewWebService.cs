using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using Pro.Bidding;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Platform;

namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// 网页通道的一次排名查询：用账户借来的登录会话（Cookie）打开关键词在搜狗搜索上的结果页，按设备解析出广告；
    /// 做完把会话还给账户队列（平台要求暂缓时记下暂缓），并放行等结果的调用方。
    /// </summary>
    public class TaskPreviewWebService : IDataTask
    {
        private readonly MTaskControl _taskControl;

        public TaskPreviewWebService(MTaskControl taskControl)
        {
            _taskControl = taskControl ?? new MTaskControl();
        }

        public MTaskControl TaskControl
        {
            get { return _taskControl; }
        }

        public void DoWork()
        {
            MQueueMessage message = _taskControl.TaskBody as MQueueMessage;
            if (message == null || message.mQueue == null)
            {
                BidSogouLog.BidSogouTask.Print.Error("网页预览任务的数据不是 MQueueMessage！");
                return;
            }
            MQueue queue = message.mQueue;
            MLoginAccountTokenItem token = message.Token;
            try
            {
                if (queue.MCancle != null && queue.MCancle.IsCancle) return;
                bool mobile = queue.Device == Pro.Bidding.Enum.BidEnum.EDeviceType.Mobile || queue.Device == Pro.Bidding.Enum.BidEnum.EDeviceType.MB;
                string html = Fetch((mobile ? Pro.Common.ProSystemConfig.SogouMobileSearchUrl : Pro.Common.ProSystemConfig.SogouPcSearchUrl) + WebUtility.UrlEncode(queue.Keyword ?? string.Empty), token);
                AccountState state = HtmlParsingPC.CheckLoginStatus(token == null ? string.Empty : token.AccountName, html);
                if (state != AccountState.Normal)
                {
                    queue.ResultHtml = string.Empty;
                    queue.ResultBean = null;
                    if (token != null) token.RequestDelay = 1;
                    return;
                }
                queue.ResultBean = mobile ? HtmlParsingMB.GetResultBean(queue.Keyword, html) : HtmlParsingPC.GetResultBean(queue.Keyword, html);
                queue.ResultHtml = html;
                queue.IsSearched = true;
                if (token != null) token.RequestDelay = 0;
            }
            catch (Exception ex)
            {
                queue.ResultHtml = string.Empty;
                queue.ResultBean = null;
                BidSogouLog.BidSogouTask.Print.Error("网页预览任务出错：" + queue.Keyword, ex);
            }
            finally
            {
                if (token != null)
                {
                    token.UpdateTime = DateTime.Now;
                    TQueueAccount.SetAccountLoginToken(token);
                }
                queue.evBackToQueue.Set();
            }
        }

        private static string Fetch(string url, MLoginAccountTokenItem token)
        {
            using (HttpWebResponse resp = Pro.PromotePlatformSogou.MyHttpWebRequest.GetHttpWebResponse(token == null ? null : token.AccessCookies, url, "GET", null))
            {
                if (resp == null) return string.Empty;
                using (Stream body = resp.GetResponseStream())
                {
                    Stream reader = string.Equals(resp.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase) ? new GZipStream(body, CompressionMode.Decompress) : body;
                    using (StreamReader text = new StreamReader(reader, Encoding.UTF8))
                        return text.ReadToEnd();
                }
            }
        }
    }
}
