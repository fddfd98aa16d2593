using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Bll.ProConfig.BidQH360;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 竞价系统设置：出价预警（开关与预警价）、低价提醒的价格、是否保存出价记录；确定后保存。
    /// </summary>
    public class SystemSetBid : PopupWindow
    {
        /// <summary>360 单个关键词出价的上限。</summary>
        public const decimal MaxPrice = 999.99m;

        public SystemSetBid()
        {
            MBidSystemConfig config = BidSystemSetConfig.MBidSystemConfig;
            CheckBox alarmOn = new CheckBox { Content = "出价超过预警价时提醒", IsChecked = config.BidAlarm >= 0 };
            TextBox alarmPrice = new TextBox { Text = config.AlarmPrice.ToString("0.00") };
            TextBox lowerPrice = new TextBox { Text = config.LowerPrice.ToString("0.00") };
            CheckBox saveHistory = new CheckBox { Content = "保存出价记录", IsChecked = config.SaveHistoryRecord };
            TextBlock error = null;
            error = SettingsDialog.Build(this, "竞价设置", () =>
            {
                if (!decimal.TryParse(alarmPrice.Text, out decimal alarm) || !decimal.TryParse(lowerPrice.Text, out decimal lower) || alarm < 0 || lower < 0)
                {
                    error.Text = "请输入正确的价格";
                    return false;
                }
                config.BidAlarm = alarmOn.IsChecked == true ? (config.BidAlarm >= 0 ? config.BidAlarm : 0) : -1;
                config.AlarmPrice = alarm > MaxPrice ? MaxPrice : decimal.Round(alarm, 2);
                config.LowerPrice = lower > MaxPrice ? MaxPrice : decimal.Round(lower, 2);
                config.SaveHistoryRecord = saveHistory.IsChecked == true;
                if (BidSystemSetConfig.Update(config)) return true;
                error.Text = "保存失败";
                return false;
            }, ("出价预警", alarmOn), ("预警价（元）", alarmPrice), ("低价提醒（元）", lowerPrice), ("出价记录", saveHistory));
        }
    }
}
