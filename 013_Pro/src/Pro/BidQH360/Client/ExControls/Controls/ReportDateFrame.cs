using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.ExControls.Controls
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
}
