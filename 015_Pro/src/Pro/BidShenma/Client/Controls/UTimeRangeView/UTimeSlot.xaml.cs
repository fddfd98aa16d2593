/*
 * Edits a time range as two minute-of-day selectors, start and end. On load it takes its
 * DataContext as the rules object and copies that object's start and end into the selectors. A
 * change in either selector runs the same check: the changed selector is flagged when the range is
 * too short. Otherwise both flags are cleared and the values are written back to the rules object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Model.BidData;
using Pro.BidQH360.Client.Controls.UTimeRangeView;

namespace Pro.BidShenma.Client.Controls.UTimeRangeView
{
    /// <summary>
    /// UTimeSlot.xaml 的交互逻辑
    /// </summary>
    // 片段时间
    public partial class UTimeSlot : UserControl
    {
        #region 静态与实例属性
        // 最小间隔（时间差多少分钟）-->用于控制面板值的校验
        public int MinInterval
        {
            get => (int)GetValue(MinIntervalProperty);
            set => SetValue(MinIntervalProperty, value);
        }
        /// <summary>
        /// With the default of 0, the check only requires start to be strictly less than end.
        /// </summary>
        public static readonly DependencyProperty MinIntervalProperty = DependencyProperty.Register(nameof(MinInterval), typeof(int), typeof(UTimeSlot), new PropertyMetadata(0));

        //开始小时
        public int IntervalStart
        {
            get => TimeSel_StartTime.TotalMinute;
            set => TimeSel_StartTime.TotalMinute = value;
        }

        //结束小时
        public int IntervalEnd
        {
            get => TimeSel_EndTime.TotalMinute;
            set => TimeSel_EndTime.TotalMinute = value;
        }

        //用于操作具体"开始小时"与"结束小时"的数据
        private MBidTimeIntervalRules _mIntervalRules;

        public MBidTimeIntervalRules MIntervalRules
        {
            get => _mIntervalRules;
            set => _mIntervalRules = value;
        }

        #endregion

        #region 构造函数 & 事件
        public UTimeSlot()
        {
            this.InitializeComponent();
            this.Loaded += UTimeSlotLoaded;
            TimeSel_StartTime.TotalMinuteChanged += OnHourChanged;
            TimeSel_EndTime.TotalMinuteChanged += OnHourChanged;
        }

        private void UTimeSlotLoaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a rules object, the field becomes null and the selectors keep
            // their current values. Later changes are still checked but not stored anywhere.
            MIntervalRules = DataContext as MBidTimeIntervalRules;
            if (MIntervalRules == null) return;
            TimeSel_StartTime.TotalMinute = (int)MIntervalRules.IntervalStart;
            TimeSel_EndTime.TotalMinute = (int)MIntervalRules.IntervalEnd;
        }

        private void OnHourChanged(object o, EventArgs e)
        {
            if (!(o is UTimeSelector userInControl)) return;
            // A zero in the end selector (not yet set) skips the check entirely, so neither side is
            // flagged and the bound rule is left unchanged; a start at minute 0 is still checked.
            if (IntervalEnd == 0) return;

            // Example: start 480, MinInterval 30, end 500 gives 510 >= 500, so only the selector
            // that raised the event is flagged. The other selector's flag is left as it was.
            if (IntervalStart + MinInterval >= IntervalEnd)
                userInControl.IsError = true;
            else
            {
                // Both flags are cleared because an earlier error may have been set on the other
                // selector.
                TimeSel_StartTime.IsError = false;
                TimeSel_EndTime.IsError = false;

                if (MIntervalRules == null) return;
                MIntervalRules.IntervalStart = IntervalStart;
                MIntervalRules.IntervalEnd = IntervalEnd;
            }
        }
        #endregion

        /// <summary>
        /// The defaults are minutes of the day: 0 is 00:00 and 1439 is 23:59.
        /// </summary>
        public void SetDefault(int starInterval = 00 * 60 + 00, int endInterval = 23 * 60 + 59)
        {
            TimeSel_StartTime.TotalMinute = starInterval;
            TimeSel_EndTime.TotalMinute = endInterval;
        }
    }
}
