using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Bll.Bidding;
using Pro.Model;
using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    /// <summary>
    /// The bid rounds of an account, newest first (the analysis page's 调价详情 button): the Shenma page's window, over
    /// the bidding database the given key names.
    /// </summary>
    public class BiddingDetails : Pro.ProBiddingAd.Shenma.Editor.BiddingDetails
    {
        public BiddingDetails(DBKey key, string accountName) : base(key, accountName)
        {
        }
    }

    /// <summary>
    /// The bid rounds of one keyword (the analysis grid's log column hands in its keyword id), newest first.
    /// </summary>
    public class OptimizationTaskInfo : Window
    {
        public OptimizationTaskInfo(string keywordId)
        {
            Title = "调价任务详情";
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ListBox list = new ListBox();
            List<MTaskLogALL> logs = BTaskLog.GetExportData(new DBKey { Type = DBType.SogouBidding }, new[] { keywordId });
            foreach (MTaskLogALL log in logs.OrderByDescending(l => l.CreateTime))
                list.Items.Add(string.Format("{0:yyyy-MM-dd HH:mm:ss}  {1}  出价{2:0.00}  排名{3}", log.CreateTime, log.Keyword, log.CurrentPrice, log.CurrentRank));
            Content = list;
        }
    }
}
