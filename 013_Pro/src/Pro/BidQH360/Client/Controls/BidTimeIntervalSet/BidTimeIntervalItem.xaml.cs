/*
 * Shows one time-interval discount rule and binds to the rule object it is built with. The add and
 * delete buttons only call back to the delegates given to the constructor, so the creator of this
 * item does the actual inserting and removing.
 */
using System;
using System.Windows;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Client.Controls.UTimeRangeView;

namespace Pro.BidQH360.Client.Controls.BidTimeIntervalSet
{
    /// <summary>
    ///     分时折扣具体设置
    /// </summary>
    public partial class BidTimeIntervalItem
    { 
        private readonly Func<MBidTimeIntervalRules, BidTimeIntervalItem> _addItem;
        private readonly Action<BidTimeIntervalItem> _delItem;
        public MBidTimeIntervalRules MIntervalRules { get; set; }
        public BidTimeIntervalItem(MBidTimeIntervalRules rule, Func<MBidTimeIntervalRules, BidTimeIntervalItem> addItemAction, Action<BidTimeIntervalItem> delItemAction)
        {
            // The same rule object is both the binding source and the public MIntervalRules, so
            // edits made through bindings show up in MIntervalRules.
            DataContext = MIntervalRules = rule;
            _addItem = addItemAction;
            _delItem = delItemAction;
            InitializeComponent();
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            _delItem?.Invoke(this);
        }

        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            // With no add callback nothing happens, and no rule object is built.
            if (_addItem == null) return;
            // The new rule gets the same 0–1439 interval that SetDefault applies and takes this
            // item's SelKwIds value. Other rule fields are left at their defaults.
            MBidTimeIntervalRules item = new MBidTimeIntervalRules();
            item.IntervalStart = 0;
            item.IntervalEnd = 1439;
            item.SelKwIds = MIntervalRules.SelKwIds;
            _addItem(item);
        }
        public void SetDefault()
        {
            // Resets the time slot control to the 0–1439 range first, then resets the rule editor.
            UTimeSlot_TimeInterval.SetDefault(0, 1439);
            RuleEditor.SetDefault();
        }
    }
}
