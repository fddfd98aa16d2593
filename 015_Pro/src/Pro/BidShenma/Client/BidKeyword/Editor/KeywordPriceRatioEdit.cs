using System.Windows.Controls;
using PriceRatios;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Common;
using SyncTasks;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 计划的出价系数（移动出价比例）：默认、固定或按比例；确定后交给批量调价任务（SyncTaskRunner）。
    /// </summary>
    public class KeywordPriceRatioEdit : PopupWindow
    {
        public KeywordPriceRatioEdit(DBKey key, long accountId, long planId, long groupId, double priceRatio, ShenmaEnum.PriceRatioType ratioType, string groupName, string planName)
        {
            ComboBox type = new ComboBox
            {
                ItemsSource = new[] { ShenmaEnum.PriceRatioType.Default, ShenmaEnum.PriceRatioType.FixedPrice, ShenmaEnum.PriceRatioType.Radio },
                SelectedItem = ratioType
            };
            TextBox ratio = new TextBox { Text = priceRatio.ToString() };
            TextBlock error = null;
            error = DialogLayout.Build(this, "出价系数", () =>
            {
                double value = MyConvert.ToDouble(ratio.Text, -1);
                if (value < 0)
                {
                    error.Text = "请输入不小于 0 的系数";
                    return false;
                }
                PriceRatioSettings settings = new PriceRatioSettings { PlanID = planId };
                settings.SetAccountId(accountId);
                settings.SetPriceRatioType(type.SelectedItem is ShenmaEnum.PriceRatioType ? (ShenmaEnum.PriceRatioType)type.SelectedItem : ShenmaEnum.PriceRatioType.Default);
                settings.SetRatioFactor(value);
                settings.SetRatioPercent(value * 100);
                settings.SetActive(true);
                return new SyncTaskRunner().TryRunSync(key, settings);
            },
            new TextBlock { Text = "计划：" + planName + "    推广组：" + groupName },
            DialogLayout.Row("系数类型", type),
            DialogLayout.Row("系数", ratio));
        }
    }
}
