using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BidTaskCommands;
using KeywordBidSync;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Common;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 修改选中关键词的出价：统一出价、按比例或按金额加价/降价（可设上限或下限）、恢复初始价格；
    /// 确定后交给关键词价格任务（BidPriceUpdater）。
    /// </summary>
    public class KeywordPriceEdit : PopupWindow
    {
        public KeywordPriceEdit(DBKey key, List<long> keywordIds)
        {
            ComboBox kind = new ComboBox { ItemsSource = new[] { "统一出价", "按比例调价(%)", "按金额调价", "恢复初始价格" }, SelectedIndex = 0 };
            ComboBox direction = new ComboBox { ItemsSource = new[] { "加价", "降价" }, SelectedIndex = 0 };
            TextBox value = new TextBox();
            TextBox limit = new TextBox { ToolTip = "加价时为上限，降价时为下限；0 为不限" };
            TextBlock error = null;
            error = DialogLayout.Build(this, "修改出价（" + keywordIds.Count + " 个关键词）", () =>
            {
                BidCommandArgs args = new BidCommandArgs();
                BidModuleCode.BidTaskKind[] kinds = { BidModuleCode.BidTaskKind.FixedPrice, BidModuleCode.BidTaskKind.Percent, BidModuleCode.BidTaskKind.Amount, BidModuleCode.BidTaskKind.InitialPrice };
                args.SetTaskKind(kinds[kind.SelectedIndex]);
                if (kind.SelectedIndex != 3)
                {
                    double price = MyConvert.ToDouble(value.Text, -1);
                    if (price <= 0)
                    {
                        error.Text = "请输入大于 0 的数值";
                        return false;
                    }
                    args.SetValue(kind.SelectedIndex == 1 ? price / 100 : price, MyConvert.ToDouble(limit.Text, 0), direction.SelectedIndex); // BidPriceUpdater: 0 raises, 1 lowers; a percent as a fraction
                }
                return new BidPriceUpdater(key, keywordIds).StartBidTask(args, "修改出价");
            },
            DialogLayout.Row("调价方式", kind),
            DialogLayout.Row("加价/降价", direction),
            DialogLayout.Row("数值", value),
            DialogLayout.Row("上限/下限", limit));
        }
    }
}
