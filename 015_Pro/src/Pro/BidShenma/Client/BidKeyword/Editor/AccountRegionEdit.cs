using System.Collections.Generic;
using System.Windows.Controls;
using KeywordRegionBidding;
using Jw.SDK.Feed.Huichuan;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Controls.RegionSelectComboBox;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 选中计划的推广地域：全部地区或选定的省市；确定后交给地域任务（KeywordRegionBidder）。
    /// </summary>
    public class AccountRegionEdit : PopupWindow
    {
        public AccountRegionEdit(DBKey key, List<long> planIds)
        {
            ComboBox type = new ComboBox { ItemsSource = new[] { "全部地区", "部分地区" }, SelectedIndex = 0 };
            RegionSelectComboBoxControl regions = new RegionSelectComboBoxControl();
            type.SelectionChanged += (s, e) => regions.IsEnabled = type.SelectedIndex == 1;
            regions.IsEnabled = false;
            TextBlock error = null;
            error = DialogLayout.Build(this, "推广地域（" + planIds.Count + " 个计划）", () =>
            {
                List<int> codes = new List<int>();
                if (type.SelectedIndex == 1)
                {
                    string names;
                    codes = regions.GetSelectedCityCodes(out names);
                    if (codes == null || codes.Count == 0)
                    {
                        error.Text = "请选择地域";
                        return false;
                    }
                }
                return new KeywordRegionBidder().RunEditRegionTask(key, type.SelectedIndex == 1 ? ERegionType.部分地区 : ERegionType.全部地区, codes, planIds);
            },
            DialogLayout.Row("推广地域", type),
            DialogLayout.Row("省市", regions));
        }
    }
}
