using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 查看排名：选择查哪个地域，把各账户的关键词加入查排名的队列（BidShowRankManager）。
    /// 按出价地域查时不必选择，构造时就加入队列。
    /// </summary>
    public class BidShowRank : PopupWindow
    {
        public BidShowRank(Dictionary<long, List<long>> accountKeywordList, EDeviceType device, bool isBidRegion)
        {
            if (isBidRegion)
            {
                BidShowRankManager.BidListener(accountKeywordList, device, true, false);
                return;
            }
            ComboBox region = new ComboBox
            {
                ItemsSource = RegionManagerSHC.AllRegionList,
                DisplayMemberPath = "areaname",
                SelectedIndex = 0
            };
            TextBlock error = null;
            error = DialogLayout.Build(this, "查看排名", () =>
            {
                if (accountKeywordList == null || accountKeywordList.Count == 0 || accountKeywordList.Values.All(ids => ids == null || ids.Count == 0))
                {
                    error.Text = "请先选择关键词";
                    return false;
                }
                string regionName = region.SelectedItem == null ? null : region.Text;
                foreach (KeyValuePair<long, List<long>> pair in accountKeywordList)
                    BidShowRankManager.SetKeywordTask(BTask.AccountKey(pair.Key), device, regionName, pair.Value, false, null);
                return true;
            }, DialogLayout.Row("地域", region));
        }
    }
}
