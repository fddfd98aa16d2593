using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 开始或暂停出价前的确认：要操作的关键词数与说明，确定后继续。
    /// </summary>
    public class KeywordSelectedDialog : PopupWindow
    {
        public KeywordSelectedDialog(int count, string display)
        {
            DialogLayout.Build(this, "提示", () => true,
                new TextBlock { Text = "共选中 " + count + " 个关键词", FontWeight = FontWeights.Bold },
                new TextBlock { Text = display ?? string.Empty, TextWrapping = TextWrapping.Wrap, MaxWidth = 420, Margin = new Thickness(0, 8, 0, 0) });
        }
    }
}
