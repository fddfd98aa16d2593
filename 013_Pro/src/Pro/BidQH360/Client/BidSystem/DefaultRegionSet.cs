using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Jwsem.qh360api.Common;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 默认地域设置：账户（accountId）各计划查排名、出价时用的默认地域。
    /// </summary>
    public class DefaultRegionSet : PopupWindow
    {
        public DefaultRegionSet(long accountId)
        {
            ComboBox region = new ComboBox
            {
                ItemsSource = RegionBiddingManager.AllRegionList,
                DisplayMemberPath = "areaname",
                SelectedValuePath = "areacode",
                SelectedIndex = 0
            };
            TextBlock error = null;
            error = SettingsDialog.Build(this, "默认地域设置", () =>
            {
                if (accountId <= 0)
                {
                    error.Text = "请先选择账户";
                    return false;
                }
                int code = region.SelectedValue == null ? 0 : (region.SelectedValue as string).ToInt();
                if (code <= 0)
                {
                    error.Text = "请选择地域";
                    return false;
                }
                if (BPlanBase.Update(BidDBFactory.GetBidDBKey(accountId), new MPlan { DefaultRegion = code },
                        new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.AccountID.ToString(), Search = SearchSign.Equal, Value = accountId } }))
                    return true;
                error.Text = "保存失败";
                return false;
            }, ("默认地域", region));
        }
    }
}
