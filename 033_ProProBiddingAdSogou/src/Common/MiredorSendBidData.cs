/*
 * Builds a bid-data report from the last captured ad position and hands it to the base class's
 * SendBidData on a background thread. SendBidData takes the keyword, device, region and price from
 * the template, reads the saved results page from disk and compresses it. It also attaches the
 * advertiser's domains, which GetDomains collects from the keyword URL and from the ad group's
 * ideas stored in the Sogou database.
 */
using MyHtmlManager = Pro.ProBiddingAd.Shenma.MyHtmlManager;
using Pro.Analytics;
using Pro.Bll.Sogou;
using Pro.Common;
using Pro.Model;
using Pro.Model.Sogou;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Pro.ProBiddingAd.Common;
using Pro.Log;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class MiredorSendBidData : MiredorBidBase
    {
        public void AsyncSendBidData(BidTemplate bidTemplate)
        {
            // A background thread does not keep the process alive, so a report still in flight is
            // dropped when the application exits.
            Thread MyThread = new Thread(SendBidData) { IsBackground = true };
            MyThread.Start(bidTemplate);
        }
        private void SendBidData(object bidTemp)
        {
            try
            {
                var bidTemplate = bidTemp as BidTemplate;
                if (bidTemplate == null || bidTemplate.TheLastADPostion == null)
                    return;
                var request = new BidPara();
                request.Keyword = bidTemplate.RunTask.Bidding.Keyword;
                request.Device = bidTemplate.isMobileBid ? 1 : 0;
                request.Domains = GetDomains(bidTemplate.RunTask.Bidding.AccountId, bidTemplate.RunTask.Bidding.AdGroupId, bidTemplate.RunTask.KeywordUrl);
                request.GUID = AnalyticsManager.GetSoftID();
                request.NetType = DBType.搜狗;
                request.Region = bidTemplate.RunTask.Rule.Region;
                request.keywordPrice = bidTemplate.TheLastADPostion.Price;
                // FileName is split on underscores: the first part names the folder and the second
                // the page, so "a_b_c" reads PathBase/a/b.html. A name without an underscore
                // throws here, and the catch logs it.
                string[] tmpArr = bidTemplate.TheLastADPostion.FileName.Split('_');
                string strFilePath = Path.Combine(MyHtmlManager.PathBase, Path.Combine(tmpArr[0], tmpArr[1] + ".html"));
                // A page that is no longer on disk ends the report silently, with nothing sent.
                if (!File.Exists(strFilePath))
                    return;
                string pageContent;
                using (StreamReader sr = new StreamReader(strFilePath, Encoding.GetEncoding("utf-8")))
                    pageContent = sr.ReadToEnd();

                request.Html = MyCompression.CompressToByteUtf8(pageContent);
                base.SendBidData(request);

            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("发送数据构造失败", ex);
            }
        }
        private List<string> GetDomains(long Accountid, long groupid, string keywordurl)
        {
            List<string> returnData = new List<string>();
            string tmpDomain = string.Empty;
            // The keyword URL's domain comes first; the list is still empty at this point, so no
            // duplicate check is needed.
            if (!string.IsNullOrEmpty(keywordurl))
            {
                tmpDomain = MyTools.GetSecondUrl(keywordurl);
                if (!string.IsNullOrEmpty(tmpDomain))
                    returnData.Add(tmpDomain);
            }

            DBKey mydbkey = new DBKey() { Type = DBType.搜狗, Key = Accountid.ToString() };
            var myIdeaList = BIdea.GetList(mydbkey, new List<SqlWhere>() { 
                new SqlWhere(){ ColumnName = EIdea.AdgroupId.ToString(),Value = groupid,Search = SearchSign.等于}
            });
            if (myIdeaList == null || myIdeaList.Count < 1)
                return returnData;
            foreach (var myIdea in myIdeaList)
            {
                // Ideas lacking either URL are skipped, and each domain is added only once.
                if (!string.IsNullOrEmpty(myIdea.VisitUrl) && !string.IsNullOrEmpty(myIdea.ShowUrl))
                {
                    tmpDomain = MyTools.GetSecondUrl(myIdea.VisitUrl);
                    if (!string.IsNullOrEmpty(tmpDomain) && !returnData.Contains(tmpDomain))
                        returnData.Add(tmpDomain);
                }
            }
            return returnData;
        }
    }
}
