/*
 * Shows one editable row in a list of time-interval bid rules. The row binds to its
 * MBidTimeIntervalRules and hands adding and removal back to the owning list through the callbacks
 * it is given.
 */
using Pro.BidShenma.Model.BidData;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.Controls.BidTimeIntervalSet
{
    /// <summary>
    /// BidTimeIntervalItem.xaml 的交互逻辑
    /// </summary>
    public partial class BidTimeIntervalItem : UserControl
    {
        private Func<MBidTimeIntervalRules, BidTimeIntervalItem> addItemFunc;
        private Action<BidTimeIntervalItem> delItemAction;

        public BidTimeIntervalItem(MBidTimeIntervalRules rule, Func<MBidTimeIntervalRules, BidTimeIntervalItem> addItemAction, Action<BidTimeIntervalItem> delItemAction)
        {
            // DataContext is set before InitializeComponent so the XAML bindings see the rule at
            // once.
            this.DataContext = MIntervalRules = rule;

            addItemFunc = addItemAction;
            this.delItemAction = delItemAction;
            InitializeComponent();
        }

        #region --> Event Response

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            delItemAction?.Invoke(this);
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
            // With no add callback the click does nothing.
            if (addItemFunc == null) return;

            // The new rule starts with the range 0 to 1439, the same bounds SetDefault uses, and
            // takes this row's SelKwIds. The local name hides the property, so this. reaches the
            // row's own rule.
            var MIntervalRules = new MBidTimeIntervalRules()
            {
                IntervalStart = 0, IntervalEnd = 1439,
                SelKwIds = this.MIntervalRules.SelKwIds,
            };
            addItemFunc(MIntervalRules);
        }

        #endregion
        #region --> Public methods

        public void SetDefault()
        {
            UTimeSlot_TimeInterval.SetDefault(0, 1439);
            RuleEditor.SetDefault();
        }

        #endregion

        public MBidTimeIntervalRules MIntervalRules { get; set; }
    }
}
