/*
 * Edits a start/end pair of minute values through two time pickers, tied to a rules object taken
 * from the DataContext when the control loads. Each picker change re-validates the pair. If the
 * start plus the minimum gap does not fall strictly before the end, only the picker that changed
 * is marked as an error. Otherwise both errors clear and both values are copied to the rules
 * object.
 */
namespace Pro.BidQH360.Client.Controls.UTimeRangeView
{
    /// <summary>
    /// UTimeSlot.xaml 的交互逻辑
    /// </summary>
    public partial class UTimeSlot
    {
        /// <summary>
        /// 绑定属性
        /// </summary>
        public static readonly System.Windows.DependencyProperty MinIntervalProperty = System.Windows.DependencyProperty.Register(nameof(MinInterval), typeof(int), typeof(UTimeSlot), new System.Windows.PropertyMetadata(0));
        /// <summary>
        /// Stays null until Loaded finds a matching DataContext; until then, valid edits are
        /// checked but not stored anywhere.
        /// </summary>
        private Pro.BidQH360.Model.BidData.MBidTimeIntervalRules _intervalRules;

        public int MinInterval { get => (int)GetValue(MinIntervalProperty); set => SetValue(MinIntervalProperty, value); }

        public int IntervalStart { get => TimeSel_StartTime.TotalMinute; set => TimeSel_StartTime.TotalMinute = value; }
        public int IntervalEnd { get => TimeSel_EndTime.TotalMinute; set => TimeSel_EndTime.TotalMinute = value; }

        public Pro.BidQH360.Model.BidData.MBidTimeIntervalRules MIntervalRules { get => _intervalRules; set => _intervalRules = value; }

        public UTimeSlot()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            TimeSel_StartTime.TotalMinuteChanged += OnTotalMinuteChanged;
            TimeSel_EndTime.TotalMinuteChanged += OnTotalMinuteChanged;
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            MIntervalRules = DataContext as Pro.BidQH360.Model.BidData.MBidTimeIntervalRules;
            if (MIntervalRules == null)
                return;
            TimeSel_StartTime.TotalMinute = (int)MIntervalRules.IntervalStart;
            TimeSel_EndTime.TotalMinute = (int)MIntervalRules.IntervalEnd;
        }

        private void OnTotalMinuteChanged(object sender, System.EventArgs e)
        {
            UTimeSelector selector = sender as UTimeSelector;
            if (selector == null)
                return;
            // A zero on the end picker (not yet set) skips validation and write-back; a start at
            // minute 0 is still checked and saved.
            if (IntervalEnd == 0)
                return;
            // Example: start 480, MinInterval 30 and end 510 give 510 < 510, which is false, so
            // the changed picker is flagged; an end of 511 passes.
            if (!((IntervalStart + MinInterval) < IntervalEnd))
            {
                selector.IsError = true;
            }
            else
            {
                // Both flags are cleared because an error set earlier may sit on the other picker,
                // not the one that just changed.
                TimeSel_StartTime.IsError = false;
                TimeSel_EndTime.IsError = false;
                if (MIntervalRules == null)
                    return;
                MIntervalRules.IntervalStart = IntervalStart;
                MIntervalRules.IntervalEnd = IntervalEnd;
            }
        }

        /// <summary>
        /// The defaults span a whole day, from minute 0 to 1439, which is 23 × 60 + 59.
        /// </summary>
        public void SetDefault(int starInterval = 0, int endInterval = 1439)
        {
            TimeSel_StartTime.TotalMinute = starInterval;
            TimeSel_EndTime.TotalMinute = endInterval;
        }
    }
}
