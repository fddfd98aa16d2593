using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Client.Common;

namespace Pro.BidShenma.Client.Controls
{
    /// <summary>报表的时间段。</summary>
    public enum EReportDate
    {
        None = 0,
        Today = 1,
        Yesterday = 2,
        Last7Days = 3,
        Last30Days = 4,
        Custom = 5
    }

    /// <summary>
    /// 账户下拉框：另显示选中账户的名称（SelectedText）。
    /// </summary>
    public class AccountComboBox : ComboBox
    {
        public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register("SelectedText", typeof(string), typeof(AccountComboBox));

        public string SelectedText
        {
            get { return (string)GetValue(SelectedTextProperty); }
            set { SetValue(SelectedTextProperty, value); }
        }
    }

    /// <summary>
    /// 账户搜索下拉框：QSCMyItems 为可选的账户。
    /// </summary>
    public class AccountSearchBox : ComboBox
    {
        public IEnumerable QSCMyItems
        {
            get { return ItemsSource; }
            set { ItemsSource = value; }
        }
    }

    /// <summary>
    /// 报表时间段的选择：时间段与它的起止日期，_dateframeText 显示所选的时间段。
    /// </summary>
    public class ReportDateFrame : StackPanel
    {
        private readonly ComboBox range = new ComboBox { Width = 110 };
        private readonly DatePicker start = new DatePicker { Width = 110 };
        private readonly DatePicker end = new DatePicker { Width = 110 };

        /// <summary>所选时间段的文字。</summary>
        public readonly TextBlock _dateframeText = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };

        public static readonly RoutedEvent SelectedChangedEvent = EventManager.RegisterRoutedEvent("SelectedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReportDateFrame));

        /// <summary>时间段或日期变了。</summary>
        public event RoutedEventHandler SelectedChanged
        {
            add { AddHandler(SelectedChangedEvent, value); }
            remove { RemoveHandler(SelectedChangedEvent, value); }
        }

        public ReportDateFrame()
        {
            Orientation = Orientation.Horizontal;
            range.ItemsSource = new[] { "不显示报表", "今天", "昨天", "最近7天", "最近30天", "自定义" };
            range.SelectedIndex = 0;
            range.SelectionChanged += (s, e) => OnRangeChanged();
            start.SelectedDateChanged += (s, e) => Raise();
            end.SelectedDateChanged += (s, e) => Raise();
            Children.Add(_dateframeText);
            Children.Add(range);
            Children.Add(start);
            Children.Add(end);
            OnRangeChanged();
        }

        public EReportDate SelectedDateType
        {
            get { return (EReportDate)Math.Max(0, range.SelectedIndex); }
            set { range.SelectedIndex = (int)value; }
        }

        public DateTime SelectedStartDate
        {
            get { return start.SelectedDate ?? DateTime.Today; }
            set { start.SelectedDate = value; }
        }

        public DateTime SelectedEndDate
        {
            get { return end.SelectedDate ?? DateTime.Today; }
            set { end.SelectedDate = value; }
        }

        private void OnRangeChanged()
        {
            DateTime today = DateTime.Today;
            switch (SelectedDateType)
            {
                case EReportDate.Today: SetRange(today, today); break;
                case EReportDate.Yesterday: SetRange(today.AddDays(-1), today.AddDays(-1)); break;
                case EReportDate.Last7Days: SetRange(today.AddDays(-7), today.AddDays(-1)); break;
                case EReportDate.Last30Days: SetRange(today.AddDays(-30), today.AddDays(-1)); break;
            }
            bool custom = SelectedDateType == EReportDate.Custom;
            start.Visibility = end.Visibility = custom ? Visibility.Visible : Visibility.Collapsed;
            Raise();
        }

        private void SetRange(DateTime from, DateTime to)
        {
            start.SelectedDate = from;
            end.SelectedDate = to;
        }

        private void Raise()
        {
            _dateframeText.Text = SelectedDateType == EReportDate.None ? string.Empty : SelectedStartDate.ToString("yyyy-MM-dd") + " 至 " + SelectedEndDate.ToString("yyyy-MM-dd");
            RaiseEvent(new RoutedEventArgs(SelectedChangedEvent, this));
        }
    }

    /// <summary>
    /// 一批出价（单次或循环）的监控面板：开始时间、关键词数、改价数、完成率。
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
            text.Text = title + "：开始于 " + display.StartDate.ToString("yyyy-MM-dd HH:mm")
                + (display.EndDate.HasValue ? "，结束于 " + display.EndDate.Value.ToString("HH:mm") : string.Empty)
                + "\n关键词 " + display.KeywordCount + " 个，改价 " + display.EditCount + " 个";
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
    /// 等待中的进度条（下载账户数据时显示）。
    /// </summary>
    public class WaitingProgressBar : System.Windows.Controls.ProgressBar
    {
        public WaitingProgressBar()
        {
            IsIndeterminate = true;
            Visibility = Visibility.Collapsed;
        }

        public bool IsShowing => Visibility == Visibility.Visible;

        public void ShowProgressBar()
        {
            Visibility = Visibility.Visible;
        }

        public void HideProgressBar()
        {
            Visibility = Visibility.Collapsed;
        }
    }

}
