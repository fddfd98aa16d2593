using System.Windows.Controls;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 默认区域设置：账户（accountId）各计划的默认出价地域。
    /// </summary>
    public class DefaultRegionSet : PopupWindow
    {
        public DefaultRegionSet(long accountId)
        {
            ComboBox region = new ComboBox
            {
                ItemsSource = RegionManagerSHC.AllRegionList,
                DisplayMemberPath = "areaname",
                SelectedValuePath = "areacode",
                SelectedIndex = 0
            };
            TextBlock error = null;
            error = DialogLayout.Build(this, "默认区域设置", () =>
            {
                if (!(region.SelectedValue is int))
                {
                    error.Text = "请选择地域";
                    return false;
                }
                if (KeywordRuleSettings.SetDefaultRegion(accountId, (int)region.SelectedValue)) return true;
                error.Text = "请先选择账户";
                return false;
            }, DialogLayout.Row("默认出价地域", region));
        }
    }
}
