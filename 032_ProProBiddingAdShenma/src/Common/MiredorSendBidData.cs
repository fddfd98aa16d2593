/*
 * Queues bid templates and sends them one at a time, from a timer thread, to the assisted-bidding
 * service. A caller adds a template through AsyncSendBidData, which also creates a one-shot timer
 * on first use. Each timer tick takes at most one template off the queue. It builds a BidPara from
 * the keyword, device, region, price, derived domains and the compressed saved result-page HTML,
 * then passes it to the base class's SendBidData. The queue is the shared state and is only
 * touched under a lock on itself. The tick re-arms the timer only after its work ends, so sends
 * never overlap.
 */
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.Bll.Shenma;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Pro.Analytics;
using System.Text;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 发送辅助竞价数据
    /// </summary>
    public class MiredorSendBidData : MiredorBidBase
    {
        /// <summary>
        /// 任务缓存队列
        /// </summary>
        private Queue<BidTemplate> DataQueue = new Queue<BidTemplate>();

        /// <summary>
        /// 定时器
        /// </summary>
        private Timer TimerTaskManager;

        /// <summary>
        /// 向任务缓存队列中添加任务
        /// </summary>
        /// <param name="listAD"></param>
        public void AsyncSendBidData(BidTemplate bidTemplate)
        {   
            lock (this.DataQueue)
            {
            //开启计时器控制并发
            if (this.TimerTaskManager == null)
            {
                // Period -1 makes the timer one-shot. It first fires after 1000 ms, and only the
                // callback's finally block re-arms it, so a slow send delays the next tick instead
                // of running beside it. Creating it under the queue lock means that concurrent
                // first callers create just one timer.
                this.TimerTaskManager = new Timer(this.TimerSendDataTaskStart, false, 1000, -1);
            }
            //任务加入任务缓存队列
            this.DataQueue.Enqueue(bidTemplate);
            }
        }
        /// <summary>
        /// 定时器触发时间，执行发送任务
        /// </summary>
        /// <param name="state"></param>
        private void TimerSendDataTaskStart(object state)
        {
            //设置下次开启任务的时间
            int time = 1;
            // The delay defaults to 1 ms, so a backlog drains almost back to back at one template
            // per tick. An empty queue switches the delay to 3000 ms polling.
            try
            {
                BidTemplate _bidTemplate;
                // The lock covers only the check and the dequeue, so callers can keep enqueuing
                // while the slower send below runs outside it.
                lock (this.DataQueue)
                {
                if (this.DataQueue.Count <= 0)
                {
                    time = 3000;//如果没有数据，3秒后重新查询
                    return;
                }
                _bidTemplate = this.DataQueue.Dequeue();
                }
                //发送数据
                this.SendBidData(_bidTemplate);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("TimerSendDataTaskStart is error", ex);
            }
            finally
            {
                // This runs on every path, including the empty-queue return and any exception, so
                // once the timer has started the loop keeps going.
                this.TimerTaskManager.Change(time, -1);
            }
        }
        /// <summary>
        /// 开始发送数据
        /// </summary>
        /// <param name="listAD"></param>
        private void SendBidData(object bidTemp)
        {
            try
            {
                BidTemplate bidTemplate = bidTemp as BidTemplate;
                // A template with no last ad position has nothing to send and is dropped without
                // logging.
                if (bidTemplate == null || bidTemplate.TheLastADPostion == null)
                {
                    return;
                }
                //采集参数设置
                BidPara sendData = new BidPara();
                sendData.Keyword = bidTemplate.RunTask.Bidding.Keyword;//关键词
                // Mobile bids are sent as device 1 and all others as 0.
                sendData.Device = bidTemplate.isMobileBid ? 1 : 0;
                sendData.Domains = GetDomains(bidTemplate.RunTask.Bidding.AccountId, bidTemplate.RunTask.Bidding.AdGroupId, bidTemplate.RunTask.KeywordUrl);
                sendData.GUID = AnalyticsManager.GetSoftID();
                sendData.NetType = DBType.Shenma;
                sendData.Region = bidTemplate.RunTask.Rule.Region;
                sendData.keywordPrice = bidTemplate.TheLastADPostion.Price;
                if (bidTemplate.TheLastADPostion.FileName == null)
                {
                    return;
                }
                // The file name holds a folder and a page name joined by '_'. For "abc_123" the
                // page read is PathBase\abc\123.html, and anything after a second '_' is ignored.
                // A name with no '_' makes fileNameArr[1] throw, and the catch below logs it.
                var fileNameArr = bidTemplate.TheLastADPostion.FileName.Split(new char[] { '_' });
                string _html = Path.Combine(MyHtmlManager.PathBase, Path.Combine(fileNameArr[0], fileNameArr[1] + ".html"));
                // A missing page ends the send silently, and the template is not put back on the
                // queue.
                if (File.Exists(_html) == false)
                {
                    return;
                }
                //发送辅助竞价数据
                var sbdebug = "GUID:" + sendData.GUID + "   ";
                sbdebug = sbdebug + "Keyword:" + sendData.Keyword + "   ";
                sbdebug = sbdebug + "NetType:" + sendData.NetType.ToString().ToUpper() + "   ";
                sbdebug = sbdebug + "Region:" + sendData.Region + "   ";
                sbdebug += "Device:" + sendData.Device + "   ";
                sbdebug = sbdebug + "Domains:" + MyJson.SerializeObject(sendData.Domains) + "   ";
                sbdebug += "keywordPrice:" + sendData.keywordPrice + "   ";
                MyLog.Bidding.Print.Debug("发送数据：" + sbdebug + "html：" + _html);
                using (StreamReader reader = new StreamReader(_html, Encoding.GetEncoding("utf-8")))
                {
                    var _AdHtml = reader.ReadToEnd();//广告html
                    // The page text is compressed as UTF-8 bytes before the finished BidPara is
                    // handed to the base class for sending.
                    sendData.Html = MyCompression.CompressToByteUtf8(_AdHtml);
                    base.SendBidData(sendData);
                }
            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("发送数据构造失败", ex);
            }

        }
        /// <summary>
        /// Collects the domains a bid belongs to. The value MyTools.GetSecondUrl derives from the
        /// keyword URL comes first, then the same derivation for each creative in the ad group.
        /// Empty results are skipped and each creative domain is added only once. With no keyword
        /// URL and no usable creatives, the list comes back empty.
        /// </summary>
        private List<string> GetDomains(long Accountid, long groupid, string keywordurl)
        {
            List<string> domains = new List<string>();
            string theUrl = string.Empty;
            //关键词url
            if (string.IsNullOrEmpty(keywordurl) == false)
            {
                theUrl = MyTools.GetSecondUrl(keywordurl);
                if (string.IsNullOrEmpty(theUrl) == false)
                {
                    domains.Add(theUrl);
                }
            }
            //黑词url
            DBKey key = new DBKey { Type = DBType.Shenma, Key = Accountid.ToString() };
            // Loads the creatives of this account whose GroupID equals the given group.
            var ideas = BIdea.GetList(key, new List<SqlWhere>() { new SqlWhere{ ColumnName = EIdea.GroupID.ToString(), Value = groupid , Search  = SearchSign.Same } });
            if (ideas == null || ideas.Count < 1)
            {
                return domains;
            }
            foreach (var idea in ideas)
            {
                // A creative that lacks either a visit URL or a show URL is skipped, although only
                // the visit URL is used below.
                if (string.IsNullOrEmpty(idea.VisitUrl) || string.IsNullOrEmpty(idea.ShowUrl))
                {
                    continue;
                }
                theUrl = MyTools.GetSecondUrl(idea.VisitUrl);
                if (string.IsNullOrEmpty(theUrl))
                {
                    continue;
                }
                if (!domains.Contains(theUrl))
                {
                    domains.Add(theUrl);
                }
            }
            return domains;
        }
    }
}
