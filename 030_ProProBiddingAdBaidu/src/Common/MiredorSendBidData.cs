/*
 * Queues bid results and sends them one at a time to the promotion platform through the base
 * class's SendBidData. AsyncSendBidData enqueues under a lock on DataQueue and creates a one-shot
 * timer on first use. Each timer tick dequeues at most one template, builds a BidPara from its
 * task, its last ad position and the saved HTML page, and then re-arms the timer. The domains sent
 * with a bid come from the keyword URL plus the visit URLs of the ad group's ideas, looked up in
 * the account's store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Pro.Common;
using Pro.Model.Baidu;

using Pro.Bll.Baidu;
using Pro.Model;
using Pro.Analytics;
using Pro.ProBiddingAd.Common;

using Pro.Log;
using System.Threading;
using MelriRio;
using MyCommon = Pro.Common;
using MyHtmlManager = Pro.ProBiddingAd.Shenma.MyHtmlManager;

namespace Pro.ProBiddingAd.Baidu.Common
{
    public class MiredorSendBidData : ProBiddingAd.Common.MiredorBidBase
    {
        /// <summary>
        /// Queue access and lazy timer creation are guarded by a lock on DataQueue, since
        /// enqueues come from several threads.
        /// </summary>
        Queue<BidTemplate> DataQueue = new Queue<BidTemplate>();
        /// <summary>
        /// This one-shot timer reschedules itself from its own callback and stays null until the
        /// first enqueue.
        /// </summary>
        Timer TimerTaskManager;

        /// <summary>
        /// 将竞价数据加入发送队列
        /// </summary>
        /// <param name="bidTemplate">竞价数据</param>
        public void AsyncSendBidData(BidTemplate bidTemplate)
        {
            lock (DataQueue)
            {
                if (TimerTaskManager == null)
                {
                    // With a due time of 1000 ms and a period of -1 it fires once. The callback
                    // does not read the state argument false.
                    TimerTaskManager = new System.Threading.Timer(new System.Threading.TimerCallback(TimerSendDataTaskStart), false, 1000, -1);
                }          
                DataQueue.Enqueue(bidTemplate);
            }
        }

        /// <summary>
        /// 定时发送队列中的竞价数据
        /// </summary>
        /// <param name="state"></param>
        private void TimerSendDataTaskStart(object state)
        {
            int m = 1;
            try
            {
                BidTemplate template = null;
                lock (DataQueue)
                {
                    // An empty queue leaves template null instead of throwing from Dequeue.
                    if (DataQueue.Count > 0)
                    {
                        template = DataQueue.Dequeue();
                    }
                }
                if (template != null)
                {
                    // The send runs outside the lock, so threads that enqueue are not held up by
                    // the file read and the send.
                    SendBidData(template);                    
                }
                else
                {
                    // This sets the delay before the next tick: 1 ms right after a send, so a
                    // backlog drains almost back to back, or 3000 ms when the queue was empty.
                    m = 3000;
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("TimerSendDataTaskStart is error", ex);
            }
            finally
            {
                // Re-arming in finally keeps the polling loop going after an exception, and period
                // -1 keeps each tick one-shot.
                this.TimerTaskManager.Change(m, -1);
            }
        }

        /// <summary>
        /// 反馈竞价日志到推广平台
        /// </summary>
        /// <param name="bidTemp">要发送的竞价数据</param>   
        private void SendBidData(object bidTemp)
        {
            try
            {
                BidTemplate bidTemplate = bidTemp as BidTemplate;
                // Without a last ad position there is no price or page to report, so nothing is
                // sent.
                if (bidTemplate == null || bidTemplate.TheLastADPostion == null) 
                {
                    return;
                }

                BidPara m_BidPara = new BidPara();
                m_BidPara.Keyword = bidTemplate.RunTask.Bidding.Keyword;
                m_BidPara.Device = bidTemplate.isMobileBid ? (int)PlanType.Mobile : (int)PlanType.PC;
                // The keyword URL's domain comes first, followed by the distinct domains from the
                // ad group's ideas.
                m_BidPara.Domains = GetDomains(bidTemplate.RunTask.Bidding.AccountId,bidTemplate.RunTask.Bidding.AdGroupId,bidTemplate.RunTask.KeywordUrl);
                m_BidPara.GUID = AnalyticsManager.GetSoftID();
                m_BidPara.NetType = DBType.Baidu;
                m_BidPara.Region = bidTemplate.RunTask.Rule.Region;
                m_BidPara.keywordPrice = bidTemplate.TheLastADPostion.Price;
                //html
                if (bidTemplate.TheLastADPostion.FileName == null)
                {
                    return;
                }
                // FileName is split on '_' into a folder and a file name; for example "abc_123"
                // maps to PathBase/abc/123.html.
                string[] strs = bidTemplate.TheLastADPostion.FileName.Split(new char[] { '_' });
                string FilePath = System.IO.Path.Combine(MyHtmlManager.PathBase, System.IO.Path.Combine(strs[0], strs[1] + ".html"));
                // A missing page file ends the send without logging.
                if (!File.Exists(FilePath))
                {
                    return;
                }
                using (StreamReader sr = new StreamReader(FilePath, Encoding.GetEncoding("utf-8")))
                {
                    string Html = sr.ReadToEnd();
                    // The page is sent as UTF-8 compressed bytes, not as text.
                    m_BidPara.Html = MyCommon.MyCompression.CompressToByteUtf8(Html);
                }
                base.SendBidData(m_BidPara);
                m_BidPara.Html = null;
                m_BidPara = null;
            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("发送数据构造失败", ex);
            }
        }


        /// <summary>
        /// 获取二次域名
        /// </summary>
        /// <returns></returns>
        private List<string> GetDomains(long Accountid,long groupid,string keywordurl)
        {
            List<string> retlist = new List<string>();
            String retsecondUrl = String.Empty;
            if (!String.IsNullOrEmpty(keywordurl))
            {
                // The keyword URL's domain goes into the list only when one can be extracted.
                retsecondUrl = MyTools.GetSecondUrl(keywordurl);
                if (!String.IsNullOrEmpty(retsecondUrl))
                    retlist.Add(retsecondUrl);
            }
            // Ideas are read from the store keyed by the account ID and filtered to this ad group.
            DBKey dbkey = new DBKey()
            {
                Type = DBType.Baidu,
                Key = Accountid.ToString()
            };

            List<VIdea> ideas = BIdea.GetList(
                dbkey,
                new List<SqlWhere>() 
                        { 
                            new SqlWhere() { ColumnName = EIdea.GroupID.ToString(), Value =groupid , Search = SearchSign.Equal } 
                         });
            // With no ideas, the result holds only the keyword URL's domain, or nothing at all.
            if (ideas == null || ideas.Count < 1)
            {
                return retlist;
            }

            foreach (var item in ideas)
            {
                // An idea needs both a visit URL and a show URL to count, although only the visit
                // URL's domain is used.
                if (String.IsNullOrEmpty(item.VisitUrl) || String.IsNullOrEmpty(item.ShowUrl))
                {
                    continue;
                }
                retsecondUrl = MyTools.GetSecondUrl(item.VisitUrl);
                // The Contains check keeps each domain once; for example, two ideas on the same
                // host add one entry.
                if (!String.IsNullOrEmpty(retsecondUrl) && !retlist.Contains(retsecondUrl))
                {
                    retlist.Add(retsecondUrl);
                }               
            }
            return retlist;
        }
    }
}
