using System.Collections.Generic;
using System.Windows.Controls;
using BidSync;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Common;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 修改选中关键词的出价：统一出价、按比例或按金额提高/降低（可设上限或下限）、恢复初始价格；
    /// 确定后交给关键词价格任务（BidUpdater）。
    /// </summary>
    public class KeywordPriceEdit : PopupWindow
    {
        public KeywordPriceEdit(DBKey key, List<long> keywordIds)
        {
            ComboBox kind = new ComboBox { ItemsSource = new[] { "统一出价", "按比例调价(%)", "按金额调价", "恢复初始价格" }, SelectedIndex = 0 };
            ComboBox direction = new ComboBox { ItemsSource = new[] { "提高", "降低" }, SelectedIndex = 0 };
            TextBox value = new TextBox();
            TextBox limit = new TextBox { ToolTip = "提高时为上限，降低时为下限；0 为不限" };
            TextBlock error = null;
            error = DialogLayout.Build(this, "修改出价（" + keywordIds.Count + " 个关键词）", () =>
            {
                BidTaskOptions options = new BidTaskOptions();
                BidModuleCode[] kinds = { BidModuleCode.SetPrice, BidModuleCode.AdjustByRatio, BidModuleCode.AdjustByAmount, BidModuleCode.Init };
                options.SetModuleCode(kinds[kind.SelectedIndex]);
                if (kind.SelectedIndex != 3)
                {
                    double price = MyConvert.ToDouble(value.Text, -1);
                    if (price <= 0)
                    {
                        error.Text = "请输入大于 0 的数值";
                        return false;
                    }
                    options.SetPrice(kind.SelectedIndex == 1 ? price / 100 : price, MyConvert.ToDouble(limit.Text, 0), direction.SelectedIndex); // BidUpdater: 0 raises, 1 lowers; a percent as a fraction
                }
                return new BidUpdater(key, keywordIds).StartKeywordUpdate(options, "修改出价");
            },
            DialogLayout.Row("调价方式", kind),
            DialogLayout.Row("提高/降低", direction),
            DialogLayout.Row("数值", value),
            DialogLayout.Row("上限/下限", limit));
        }
    }
}
