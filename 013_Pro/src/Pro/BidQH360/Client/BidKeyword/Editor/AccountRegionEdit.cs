using System.Collections.Generic;
using System.Windows.Controls;
using KeywordBidSync;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Controls.RegionSelectComboBox;
using Pro.BidQH360.Client.ExControls.Windows;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 选中计划的推广地域：选定的省市（不选为全部地区）；确定后交给计划地域任务（KeywordBidUpdater）。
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
                return new KeywordBidUpdater().StartKeywordUpdate(key, codes, planIds);
            },
            DialogLayout.Row("推广地域", type),
            DialogLayout.Row("省市", regions));
        }
    }
}
