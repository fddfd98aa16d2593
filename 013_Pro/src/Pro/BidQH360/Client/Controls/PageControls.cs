using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Client.Common;

namespace Pro.BidQH360.Client.Controls
{
    /// <summary>
    /// 账户计划树所在的面板：bindingAccountDBKey 为它所显示的账户。
    /// </summary>
    public class AccountTreePanel : ContentControl
    {
        /// <summary>面板显示的账户（切换账户时由关键词竞价页设置）。</summary>
        public DBKey bindingAccountDBKey { get; set; }
    }

    /// <summary>
    /// 快捷筛选面板：按左侧各筛选组（Expander）重建，并恢复保存的高度。
    /// </summary>
    public class QuickSearchPanel : StackPanel
    {
        /// <summary>显示的是哪个账户的快捷筛选。</summary>
        public string AccountId { get; private set; }

        /// <summary>用给定的筛选组重建面板；height 大于 0 时为面板的高度。</summary>
        public void RefushMainHuaTi(Dictionary<string, Expander> expandItems, string advid, int height)
        {
            AccountId = advid;
            Children.Clear();
            if (expandItems != null)
            {
                foreach (KeyValuePair<string, Expander> item in expandItems)
                {
                    if (item.Value == null) continue;
                    if (item.Value.Parent is Panel old) old.Children.Remove(item.Value);
                    if (item.Value.Header == null) item.Value.Header = item.Key;
                    Children.Add(item.Value);
                }
            }
            if (height > 0) Height = height;
        }
    }

    /// <summary>
    /// 出价规则的快捷设置：最低价下拉框与它的“新功能”红点。
    /// </summary>
    public class CenterRuleEdit : StackPanel
    {
        /// <summary>最低价下拉框。</summary>
        public ComboBox ComboBox_MinPrice { get; } = new ComboBox { Width = 100 };

        /// <summary>最低价旁的红点（新功能提示）。</summary>
        public StackPanel StackPanel_MinPrice_RedPoint { get; } = new StackPanel { Width = 6, Height = 6, Background = System.Windows.Media.Brushes.Red, Visibility = Visibility.Collapsed };

        public CenterRuleEdit()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(new TextBlock { Text = "最低价", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) });
            Children.Add(ComboBox_MinPrice);
            Children.Add(StackPanel_MinPrice_RedPoint);
        }
    }

    /// <summary>
    /// 带数值的进度条：Number/Total 为完成数与总数，Text 为附加的说明（如用时），IsValueShowing 是否显示数值。
    /// </summary>
    public class ValueProgressBar : Grid
    {
        private readonly System.Windows.Controls.ProgressBar bar = new System.Windows.Controls.ProgressBar();
        private readonly TextBlock label = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        private int number;
        private int total;
        private string text;
        private bool isValueShowing = true;

        public ValueProgressBar()
        {
            Children.Add(bar);
            Children.Add(label);
        }

        public int Number { get { return number; } set { number = value; Refresh(); } }

        public int Total { get { return total; } set { total = value; Refresh(); } }

        public string Text { get { return text; } set { text = value; Refresh(); } }

        public bool IsValueShowing { get { return isValueShowing; } set { isValueShowing = value; Refresh(); } }

        private void Refresh()
        {
            bar.Maximum = Math.Max(1, total);
            bar.Value = Math.Max(0, Math.Min(number, bar.Maximum));
            string value = isValueShowing ? number + "/" + total : string.Empty;
            label.Text = string.IsNullOrEmpty(text) ? value : (value.Length == 0 ? text : value + "  " + text);
        }
    }

    /// <summary>
    /// 循环出价进行中时转动的进度圈。
    /// </summary>
    public class CircleProgress : System.Windows.Controls.ProgressBar
    {
        public bool IsRunning
        {
            get { return IsIndeterminate; }
            set { IsIndeterminate = value; }
        }
    }

    /// <summary>
    /// 显示一个速度或剩余时间的数值。
    /// </summary>
    public class SpeedLabel : Label
    {
        private double speed;

        public double Speed
        {
            get { return speed; }
            set { speed = value; Content = value.ToString("0.##"); }
        }
    }

    /// <summary>
    /// 一批出价（单次或循环）的监控面板：关键词数、完成数、改价数。
    /// </summary>
    public class BidMonitorPanel : Border
    {
        private readonly TextBlock text = new TextBlock { Margin = new Thickness(8), TextWrapping = TextWrapping.Wrap };

        public BidMonitorPanel()
        {
            BorderThickness = new Thickness(1);
            BorderBrush = System.Windows.Media.Brushes.LightGray;
            Child = text;
        }

        public void SetOnceBidMonitor(BidStaticDisplay display, bool autoShow)
        {
            Show("单次出价", display, autoShow);
        }

        public void SetLoopBidMonitor(BidStaticDisplay display, bool running, bool autoShow)
        {
            Show(running ? "循环出价（进行中）" : "循环出价", display, autoShow);
        }

        private void Show(string title, BidStaticDisplay display, bool autoShow)
        {
            if (display == null)
            {
                text.Text = title + "：没有出价任务";
                return;
            }
            text.Text = title + "：关键词 " + display.AllKeyword + " 个，已完成 " + display.FinishCount
                + " 个，改价 " + display.PriceChangeCount + " 个（加价 " + display.AddPriceCount + "，降价 " + display.PriceDownCount + "）"
                + (display.EndDate.HasValue ? "，结束于 " + display.EndDate.Value.ToString("HH:mm") : string.Empty);
            if (autoShow) Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// 查看排名的监控面板：PC 与移动各要查、已查完的关键词数。
    /// </summary>
    public class ShowRankMonitor : Border
    {
        private readonly TextBlock text = new TextBlock { Margin = new Thickness(8) };

        public ShowRankMonitor()
        {
            BorderThickness = new Thickness(1);
            BorderBrush = System.Windows.Media.Brushes.LightGray;
            Child = text;
        }

        public void SetShowRankMonitor(object rank, BidShowRankStaticDisplay pc, BidShowRankStaticDisplay mobile, bool autoShow)
        {
            text.Text = "PC：" + (pc == null ? 0 : pc.AllBidShowRankFinishTask) + "/" + (pc == null ? 0 : pc.AllBidShowRankTask)
                + "  移动：" + (mobile == null ? 0 : mobile.AllBidShowRankFinishTask) + "/" + (mobile == null ? 0 : mobile.AllBidShowRankTask);
            if (autoShow) Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// 查看排名的进度圈：UpdatePlayCircle 按排名管理器的 PC 与移动统计刷新，并交回本轮的统计（没有任务时为 null）。
    /// </summary>
    public class ShowRankPanel : TextBlock
    {
        /// <summary>已显示的完成数。</summary>
        public int CurDisplayFinishCount { get; private set; }

        public BidShowRankStaticDisplay UpdatePlayCircle()
        {
            BidShowRankStaticDisplay pc = BidShowRankManager.BidShowRankPCDisplay;
            BidShowRankStaticDisplay mobile = BidShowRankManager.BidShowRankMBDisplay;
            int all = (pc == null ? 0 : pc.AllBidShowRankTask) + (mobile == null ? 0 : mobile.AllBidShowRankTask);
            int finish = (pc == null ? 0 : pc.AllBidShowRankFinishTask) + (mobile == null ? 0 : mobile.AllBidShowRankFinishTask);
            CurDisplayFinishCount = finish;
            Text = all == 0 ? string.Empty : "排名 " + finish + "/" + all;
            if (all == 0) return null;
            return new BidShowRankStaticDisplay { AllBidShowRankTask = all, AllBidShowRankFinishTask = finish };
        }
    }

    /// <summary>
    /// 排名查看进度的说明行（显示 UpdatePlayCircle 交回的统计）。
    /// </summary>
    public class MonthPromotionPanel : TextBlock
    {
        public void LoadMonthPromotion(BidShowRankStaticDisplay info)
        {
            Text = info == null ? string.Empty : "已查看排名 " + info.AllBidShowRankFinishTask + " 个，共 " + info.AllBidShowRankTask + " 个";
        }
    }

    /// <summary>
    /// 运行日志：每条日志带时间追加为一段。
    /// </summary>
    public class LogDocumentViewer : FlowDocumentScrollViewer
    {
        public LogDocumentViewer()
        {
            Document = new FlowDocument();
        }

        public void OnPrintLog(string message)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => OnPrintLog(message)));
                return;
            }
            Document.Blocks.Add(new Paragraph(new Run(DateTime.Now.ToString("HH:mm:ss") + " " + message)) { Margin = new Thickness(0) });
        }
    }
}

namespace Pro.BidQH360.Client.ControlPropertys
{
    /// <summary>
    /// 关键词列表的列头（可导出、可在列设置中勾选的列）：ToString 为列头的文字。
    /// </summary>
    public class DropDownCheckBoxsItem : ContentControl
    {
        public override string ToString()
        {
            return Content == null ? string.Empty : Content.ToString();
        }
    }
}
