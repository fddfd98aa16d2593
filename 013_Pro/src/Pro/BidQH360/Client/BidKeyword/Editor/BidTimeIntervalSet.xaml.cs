/*
 * Dialog that edits a keyword's time-interval bidding settings: a whole or partial date range, a
 * schedule interval, an out-of-interval switch and a list of time-slot rows. The constructor wires
 * the controls and then calls InitData, which seeds the settings from the caller's item and fills
 * the row panel from the caller's rules in folder mode, from the database when exactly one keyword
 * is selected, or with one default row. Each row is a BidTimeIntervalItem; AddIntervalItem and
 * RemoveIntervalItem keep the IsDefault flag on a lone row. On confirm the rows, interval and
 * dates are validated, written into _intervalSetItem and returned through SelectedItem with
 * DialogResult true.
 */
using ResourceStrings;
using RightChecks;
using Pro.Common;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidTimeIntervalSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidTimeIntervalSet
    {
        /// <summary>
        /// The order of steps matters. Handlers are wired before RadioButton_DateAll is checked, so
        /// its handler runs and collapses the date panel. InitData runs last because it reads the
        /// flag, the keyword list and the controls set up here.
        /// </summary>
        public BidTimeIntervalSet(DBKey dbkey, Pro.BidQH360.Common.CommonControlItem tarselectedItem, List<long> SelKeywords, bool isfolder = false)
        {

            SelectedItem = null;
            _intervalSetItem = new BidManager.Model.MBidTimeIntervalSetItem();
            InitializeComponent();
            _dbKey = dbkey;
            SelectedItem = tarselectedItem;
            Label_Error.Content =
                "";
            RadioButton_DateAll.Checked +=
                RadioButton_DateAll_Checked;
            RadioButton_DatePart.Checked +=
                RadioButton_DatePart_Checked;
            Button_Sure.Click +=
                Button_Sure_Click;
            Button_Cancle.Click +=
                Button_Cancle_Click;
            InitIntervalItems();
            // Subscribed only after InitIntervalItems, so selecting index 2 there does not run
            // this handler.
            ComboBox_Interval.SelectionChanged +=
                ComboBox_Interval_SelectionChanged;
            RadioButton_DateAll.IsChecked
                = true;
            // InitData starts from this empty rule list unless its OutDate branch replaces the
            // whole settings item.
            _intervalSetItem.IntervalRules =
                new List<Model.BidData.MBidTimeIntervalRules>();
            _isFolder =
                isfolder;
            SelectKeywordUuids = SelKeywords;
            InitData();
        }

        /// <summary>
        /// Used only by InitData, to load the stored rules of a single selected keyword.
        /// </summary>
        private DBKey _dbKey;

        /// <summary>
        /// Chooses whether InitData builds rows from the caller's rules and keyword list or from
        /// the global keyword selection.
        /// </summary>
        private bool _isFolder;
        /// <summary>
        /// Holds the settings being edited. InitData may replace it, and the confirm handler fills
        /// it before it is handed back in SelectedItem.
        /// </summary>
        private BidManager.Model.MBidTimeIntervalSetItem
            _intervalSetItem;

        /// <summary>
        /// Index 6 is the seventh and last entry added by InitIntervalItems. Choosing it empties
        /// the text and focuses the box, so TryGetInterval fails until a number is typed.
        /// </summary>
        private void ComboBox_Interval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBox_Interval.SelectedIndex
                == 6)
            {
                ComboBox_Interval.Text =
                    "";
                ComboBox_Interval.Focus();
            }
        }



        private void ClearError_MouseDown(object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            Label_Error.Content =
                "";
        }

        private void Button_Cancle_Click(object sender,
            System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Confirm handler. Any failed check returns early and leaves the dialog open; the
        /// validators set the error label, but a failed permission check returns without setting it
        /// here. An exception is logged and the dialog also stays open.
        /// </summary>
        private void Button_Sure_Click(object sender,
            System.Windows.RoutedEventArgs e)
        {
            try
            {
                Pro.BidQH360.Common.TrackBiddingManager.ClickV2Async(Pro.BidQH360.Common.EBiddingModuleCodeV2.BidKeyword,
                    4005001,
                    StringTable.Get(58840),"");
                if (!RightPermissionChecks.HasCtbPermission(true))
                {
                    return;
                }
                if (!ValidateIntervalRules())
                {
                    return;
                }
                var interval =
                    30;
                // ValidateIntervalRules has already parsed the interval once; it is parsed again
                // here to get the value that is stored.
                if (!TryGetInterval(out interval))
                {
                    return;
                }
                if (!TryGetDateRange(out var startDate,
                    out var endDate))
                {
                    return;
                }
                // A checked box maps to NotOut and an unchecked one to Out; LoadSettings applies
                // the inverse mapping.
                _intervalSetItem.OutOfTimeInterval
                    =
                    CheckBox_Open.IsChecked ==
                    true
                        ? BidManager.Enum.EOutOfTimeInterval
                            .NotOut
                        : BidManager.Enum.EOutOfTimeInterval.Out;
                _intervalSetItem.StartDate =
                    startDate;
                _intervalSetItem.EndDate =
                    endDate;
                _intervalSetItem.ScheduleInterval
                    = interval;
                // CollectIntervalRules also writes each row's current start and end back into that
                // row's rule object.
                _intervalSetItem.IntervalRules =
                    CollectIntervalRules();
                // The result is always reported as an OutDate item, whatever Id the caller passed
                // in.
                SelectedItem = new Pro.BidQH360.Common.CommonControlItem
                {
                    Id = (long)Pro.Bidding.Enum.BidEnum.EBiddingWays.OutDate,
                    Value = _intervalSetItem,
                    Text = Pro.Bidding.Enum.BidEnum.EBiddingWays.OutDate.GetAttachBinderData()
                };
                // Setting DialogResult closes the window when it was opened with ShowDialog.
                DialogResult = true;
            }
            catch (System.Exception ex)
            {
                Client.Common.BidQH360ClientLog.Client.Print
                    .Error(StringTable.Get(58868),
                        ex);
            }
        }

        private void RadioButton_DatePart_Checked(object sender,
            System.Windows.RoutedEventArgs e)
        {
            Label_Error.Content =
                "";
            StackPanel_Date.Visibility =
                System.Windows.Visibility.Visible;
        }

        private void RadioButton_DateAll_Checked(object sender,
            System.Windows.RoutedEventArgs e)
        {
            Label_Error.Content =
                "";
            StackPanel_Date.Visibility =
                System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Adds seven entries and preselects the third. TryGetInterval parses the combo box text,
        /// so each entry must read as a whole number to be accepted.
        /// </summary>
        private void InitIntervalItems()
        {
            ComboBox_Interval.Items.Add(
                StringTable.Get(52310));
            ComboBox_Interval.Items.Add(
                StringTable.Get(52320));
            ComboBox_Interval.Items.Add(
                StringTable.Get(52328));
            ComboBox_Interval.Items.Add(
                StringTable.Get(52336));
            ComboBox_Interval.Items.Add(
                StringTable.Get(25260));
            ComboBox_Interval.Items.Add(
                StringTable.Get(32764));
            ComboBox_Interval.Items.Add(
                StringTable.Get(10480));
            ComboBox_Interval.SelectedIndex
                = 2;
        }

        /// <summary>
        /// Parses the combo box text and accepts whole numbers from 5 to 600 inclusive. For
        /// example, "5" and "600" pass, "4" and "601" fail the range check, and "abc" fails the
        /// parse. On failure the error label is set and false is returned.
        /// </summary>
        private bool TryGetInterval(out int interval)
        {
            // This preset is always overwritten, because int.TryParse assigns the out value, which
            // is 0 on failure.
            interval = 30;
            if (!int.TryParse(
                ComboBox_Interval.Text.Trim(),
                out interval))
            {
                Label_Error.Content =
                    StringTable.Get(58914);
                return false;
            }

            if (interval > 600
                || interval < 5)
            {
                Label_Error.Content =
                    StringTable.Get(58936);
                return false;
            }

            return true;
        }

        /// <summary>
        /// In whole-range mode it returns the current time and MyTools.EndDateTime without checks.
        /// Otherwise the start and end pickers must both have values. Start and end are each
        /// compared to today, and end is compared to start, using MyTools.GetDateTimeDaysDiff. The
        /// first failure sets the error label, focuses the picker at fault and returns false.
        /// </summary>
        private bool TryGetDateRange(out DateTime startDate, out DateTime endDate)
        {
            startDate = DateTime.Now;
            endDate = Pro.Common.MyTools.EndDateTime;
            if (RadioButton_DateAll.IsChecked.Value)
            {
                return true;
            }

            if (!DatePicker_StartDate
                .SelectedDate.HasValue)
            {
                Label_Error.Content =
                    StringTable.Get(58974);
                DatePicker_StartDate.Focus();
                return false;
            }

            startDate = (DateTime)
                DatePicker_StartDate.SelectedDate;
            if (Pro.Common.MyTools
                .GetDateTimeDaysDiff(
                    startDate,
                    DateTime.Now) <
                0)
            {
                Label_Error.Content =
                    StringTable.Get(58994);
                DatePicker_StartDate.Focus();
                return false;
            }

            // Round-trips the start date through a string in the format from the string table and
            // parses it back, so only the parts that format keeps survive.
            startDate = System.DateTime
                .Parse(startDate
                    .ToString(
                        StringTable.Get(5764)));
            if (!DatePicker_EndDate
                .SelectedDate.HasValue)
            {
                Label_Error.Content =
                    StringTable.Get(59022);
                DatePicker_EndDate.Focus();
                return false;
            }

            endDate = (DateTime)
                DatePicker_EndDate
                    .SelectedDate;
            if (Pro.Common.MyTools
                .GetDateTimeDaysDiff(
                    endDate,
                    DateTime.Now) <
                0)
            {
                Label_Error.Content =
                    StringTable.Get(59042);
                DatePicker_EndDate.Focus();
                return false;
            }

            // A one-day range is allowed. Only a negative day difference between end and start is
            // rejected.
            if (Pro.Common.MyTools
                .GetDateTimeDaysDiff(
                    endDate,
                    startDate) <
                0)
            {
                Label_Error.Content =
                    StringTable.Get(59070);
                DatePicker_EndDate.Focus();
                return false;
            }

            endDate = System.DateTime
                .Parse(endDate
                    .ToString(StringTable.Get(5764)));
            // After normalising, moves to the last millisecond before the next day. If the
            // normalised end is 00:00 on the 10th, the result is 23:59:59.999 on the 10th.
            endDate = endDate.AddDays(1)
                .AddMilliseconds(-1);
            return true;
        }

        /// <summary>
        /// Creates a row for the given rule and appends it to the panel. The row gets this method
        /// and RemoveIntervalItem as callbacks, so it can add or remove rows itself. Returns the
        /// new row.
        /// </summary>
        private Controls.BidTimeIntervalSet.BidTimeIntervalItem AddIntervalItem(
            Model.BidData.MBidTimeIntervalRules
                rules)
        {
            var item = new Controls.BidTimeIntervalSet.BidTimeIntervalItem(
                rules,
                AddIntervalItem,
                RemoveIntervalItem);
            StackPanel_TimeInterval.Children.Add(
                item);
            // Once a second row exists, the first row's rule stops being the default. The method
            // returns early if the first child is not a row.
            if (StackPanel_TimeInterval.Children
                .Count > 1)
            {
                if (!(StackPanel_TimeInterval.Children[0]
                    is Controls.BidTimeIntervalSet
                        .BidTimeIntervalItem
                        data)) return
                    item;

                data.MIntervalRules.IsDefault =
                    false;
            }
            else if (StackPanel_TimeInterval.Children
                .Count == 1)
            {
                // The first and only row becomes the default.
                item.MIntervalRules
                        .IsDefault
                    = true;
            }

            return item;
        }

        /// <summary>
        /// Called back by a row. A null row only shows an error. Both branches ask for confirmation
        /// first and do nothing unless the answer is Yes.
        /// </summary>
        private void RemoveIntervalItem(
            Controls.BidTimeIntervalSet
                .BidTimeIntervalItem
                item)
        {
            if (item == null)
            {
                Label_Error.Content =
                    StringTable.Get(59098);
                return;
            }

            // The last remaining row is never removed. Instead SetDefault is called on it, so at
            // least one row always stays in the panel.
            if (StackPanel_TimeInterval
                    .Children
                    .Count ==
                1)
            {
                if (ExControls.Windows
                        .MessageDialog.Show(
                            StringTable
                                .Get(59120),
                            StringTable
                                .Get(4378),
                            System.Windows
                                .MessageBoxButton
                                .YesNo) !=
                    System.Windows
                        .MessageBoxResult.Yes)
                {
                    return;
                }

                item.SetDefault();
            }
            else
            {
                if (ExControls.Windows.MessageDialog.Show(
                        StringTable.Get(59158),
                        StringTable.Get(4378),
                        System.Windows.MessageBoxButton.YesNo) !=
                    System.Windows
                        .MessageBoxResult.Yes)
                {
                    return;
                }
                // Once removed from the panel, the row is no longer returned by
                // CollectIntervalRules, which reads only panel children. Its rule object is still
                // marked Delete below.
                StackPanel_TimeInterval.Children
                    .Remove(
                        item);
                item.MIntervalRules.DataStatus
                    =
                    BidManager.Enum.EDataStatus
                        .Delete;
                // When exactly one row is left, its rule becomes the default again, matching the
                // rule kept by AddIntervalItem.
                if (!(StackPanel_TimeInterval
                    .Children
                    .Count > 1)) if (StackPanel_TimeInterval.Children[0]
                    is Controls.BidTimeIntervalSet
                        .BidTimeIntervalItem
                        data)
                    data.MIntervalRules
                        .IsDefault
                        = true;
            }
        }

        /// <summary>
        /// Walks the panel's rows in display order, skipping any child that is not a row. For each
        /// row it copies the time-slot control's start and end into the row's rule and returns
        /// those same rule objects, not copies. An empty panel gives an empty list.
        /// </summary>
        private List<Model.BidData.MBidTimeIntervalRules>
            CollectIntervalRules()
        {
            var rulesList
                = new
                    List<Model.BidData.MBidTimeIntervalRules>();
            if (!(StackPanel_TimeInterval
                .Children.Count > 0))
            {
                return rulesList;
            }

            foreach (var child
                     in
                     StackPanel_TimeInterval
                         .Children)
            {
                if (!(child is Controls.BidTimeIntervalSet
                        .BidTimeIntervalItem
                    intervalItem))
                {
                    continue;
                }

                intervalItem.MIntervalRules
                        .IntervalStart =
                    intervalItem.UTimeSlot_TimeInterval
                        .IntervalStart;
                intervalItem.MIntervalRules
                        .IntervalEnd =
                    intervalItem.UTimeSlot_TimeInterval
                        .IntervalEnd;
                rulesList.Add(
                    intervalItem.MIntervalRules);
            }

            return rulesList;
        }

        /// <summary>
        /// Checks, in this order, that at least one row exists, that the interval is valid, that no
        /// two slots overlap or touch, that each slot is longer than the interval, and that every
        /// rule reports IsSetRule. Every check sets the error label before returning false.
        /// </summary>
        private bool ValidateIntervalRules()
        {
            var rulesList =
                CollectIntervalRules();
            if (!(rulesList.Count > 0))
            {
                Label_Error.Content =
                    StringTable.Get(59190);
                return false;
            }

            // Sorts by start time ascending. Only this local list is sorted; the order of rows in
            // the panel is unchanged.
            rulesList.Sort(
                (x,
                    y) =>
                    x.IntervalStart >
                    y.IntervalStart
                        ? 1
                        : x.IntervalStart <
                          y.IntervalStart
                            ? -1
                            : 0);
            var interval =
                30;
            if (!TryGetInterval(out interval))
            {
                return false;
            }

            for (var i = 0;
                 i <
                 rulesList.Count - 1;
                 i++)
            {
                // Compares neighbours in sorted order. Each end must be strictly before the next
                // start, so 0–599 followed by 600–900 passes, while 0–600 followed by 600–900
                // fails.
                if (rulesList[i]
                        .IntervalEnd <
                    rulesList[
                            i +
                            1]
                        .IntervalStart)
                {
                    continue;
                }

                Label_Error.Content =
                    StringTable.Get(59226);
                return false;
            }

            foreach (var rule in rulesList)
            {
                // Strict comparison. With an interval of 30, a slot of 0–30 fails and a slot of
                // 0–31 passes.
                if (!(rule
                        .IntervalStart +
                    interval <
                    rule.IntervalEnd))
                {
                    Label_Error.Content =
                        StringTable.Get(59262);
                    return false;
                }

                if (rule.IsSetRule) continue;
                Label_Error.Content =
                    StringTable.Get(59316);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pushes _intervalSetItem into the controls. The whole-range radio button is chosen when
        /// either stored bound is on the same day as its MyTools sentinel. Otherwise both pickers
        /// are filled and the partial-range radio button is checked.
        /// </summary>
        private void LoadSettings()
        {
            if (Pro.Common.MyTools
                .GetDateTimeDaysDiff(
                    _intervalSetItem.StartDate,
                    Pro.Common.MyTools.StartDateTime) ==
                0 ||
                Pro.Common.MyTools
                    .GetDateTimeDaysDiff(
                        _intervalSetItem.EndDate,
                        Pro.Common.MyTools
                            .EndDateTime) ==
                0)
            {
                RadioButton_DateAll.IsChecked =
                    true;
            }
            else
            {
                DatePicker_StartDate.SelectedDate =
                    _intervalSetItem.StartDate;
                DatePicker_EndDate.SelectedDate =
                    _intervalSetItem.EndDate;
                RadioButton_DatePart.IsChecked =
                    true;
            }

            // Writing Text can show a value that is not in the preset list. It is still parsed and
            // range-checked on confirm.
            ComboBox_Interval.Text =
                _intervalSetItem.ScheduleInterval
                    .ToString();
            CheckBox_Open.IsChecked
                = _intervalSetItem.OutOfTimeInterval ==
                  BidManager.Enum
                      .EOutOfTimeInterval.NotOut;
        }

        /// <summary>
        /// Is null while InitData runs with no source item. After a successful confirm it is a new
        /// OutDate item whose Value is _intervalSetItem.
        /// </summary>
        public Pro.BidQH360.Common.CommonControlItem
            SelectedItem { get; private set; }

        /// <summary>
        /// May be replaced inside InitData. In the non-folder path the constructor argument is
        /// discarded and rebuilt from the global selection.
        /// </summary>
        public List<long> SelectKeywordUuids { get; private set; }

        /// <summary>
        /// Returns before any row is added when there is no source item, which leaves the panel
        /// empty. Otherwise it seeds the settings and calls LoadSettings for the Id cases handled
        /// below, then fills the row panel.
        /// </summary>
        private void InitData()
        {
            if (SelectedItem == null)
            {
                return;
            }
            if(SelectKeywordUuids == null) SelectKeywordUuids = new List<long>();

            // For Id 30 or 20 a MBidRunWayRange value supplies the interval and dates with the
            // out-of-interval switch forced to NotOut. LoadSettings runs even when the value is of
            // another type.
            if (SelectedItem.Id == 30
                || SelectedItem.Id == 20)
            {
                if (SelectedItem.Value is
                    Pro.Bidding.Model.Common
                        .MBidRunWayRange
                        runWayRange)
                {
                    _intervalSetItem
                            .OutOfTimeInterval =
                        BidManager.Enum
                            .EOutOfTimeInterval
                            .NotOut;
                    _intervalSetItem.ScheduleInterval
                        =
                        runWayRange
                            .ScheduleInterval;
                    _intervalSetItem.StartDate =
                        (DateTime)
                        runWayRange.StartDate;
                    _intervalSetItem.EndDate =
                        (DateTime)
                        runWayRange.EndDate;
                }

                LoadSettings();
            }

            if (SelectedItem.Id == (long)Pro.Bidding.Enum.BidEnum.EBiddingWays.OutDate)
            {
                // Because this is an "as" cast, a Value of another type gives a fresh, empty
                // settings item. LoadSettings then runs against that item's default dates. The
                // settings and their rules are copied, so rows deleted, bounds written back or rules
                // edited here leave the caller's objects as they were when the dialog is cancelled.
                var setItem =
                    SelectedItem.Value
                        as
                        BidManager.Model
                            .MBidTimeIntervalSetItem;
                _intervalSetItem =
                    new BidManager.Model
                        .MBidTimeIntervalSetItem();
                if (setItem != null)
                {
                    _intervalSetItem.OutOfTimeInterval = setItem.OutOfTimeInterval;
                    _intervalSetItem.ScheduleInterval = setItem.ScheduleInterval;
                    _intervalSetItem.StartDate = setItem.StartDate;
                    _intervalSetItem.EndDate = setItem.EndDate;
                    _intervalSetItem.IntervalRules = setItem.IntervalRules?.ConvertAll(rule => { var copy = rule.Copy(); copy.IsDefault = rule.IsDefault; copy.DataStatus = rule.DataStatus; return copy; });
                }

                LoadSettings();
            }

            if(_isFolder)
            {
                // A null check is needed because the OutDate branch can swap in a fresh settings
                // item, or copy a null rule list.
                if (_intervalSetItem.IntervalRules == null || !(_intervalSetItem.IntervalRules.Count>0))
                {
                    var defaultRule = new Model
                            .BidData
                            .MBidTimeIntervalRules
                        {
                            IsDefault = true,
                            DataStatus =
                                BidManager.Enum
                                    .EDataStatus.Add,
                            Ways
                                = Pro.Bidding.Enum.BidEnum.EBiddingWays.Product
                        };
                    defaultRule.IntervalStart =
                        0;
                    defaultRule.IntervalEnd =
                        1439;
                    // Every default rule gets the same list object, so later changes to
                    // SelectKeywordUuids show through each rule's SelKwIds.
                    defaultRule.SelKwIds = SelectKeywordUuids; // 多个选择
                    AddIntervalItem(defaultRule);

                    // The default row spans 0 to 1439. Returning here skips nothing, because this
                    // is the last step for folder mode.
                    return;
                }
                else
                {
                    // In folder mode each caller rule is bound to the caller's keyword list and
                    // shown in its original order.
                    foreach (Model.BidData.MBidTimeIntervalRules rule in _intervalSetItem.IntervalRules)
                    {
                        rule.SelKwIds = SelectKeywordUuids;
                        AddIntervalItem(rule);
                    }
                }
            }
            else
            {
                // Outside folder mode the keyword list comes from the keys of the shared
                // BBidKeyword.SelectIndexDic. With a null or empty dictionary it stays empty.
                SelectKeywordUuids = new List<long>();
                if (Bll.BidData.BBidKeyword.SelectIndexDic != null && Bll.BidData.BBidKeyword.SelectIndexDic.Count > 0)
                {
                    foreach (KeyValuePair<long, int> item in Bll.BidData.BBidKeyword.SelectIndexDic)
                    {
                        SelectKeywordUuids.Add(item.Key);
                    }
                }

                // Stored rules are loaded only when exactly one keyword is selected. With none or
                // several, one default row is shown instead.
                if (SelectKeywordUuids.Count == 1)
                {
                    var mintervalRules =
                        Bll.BidData.BBidTimeIntervalRules
                            .GetIntervalRulesByKwId(_dbKey, SelectKeywordUuids[0]);
                    if (mintervalRules != null && mintervalRules.Count > 0)
                    {
                        foreach (Model.BidData.MBidTimeIntervalRules rule in mintervalRules)
                        {
                            rule.SelKwIds = SelectKeywordUuids;
                            AddIntervalItem(rule);
                        }
                    }
                    else
                    {
                        // The selected keyword has no stored rules, so it gets the same full-span
                        // default row as the folder case.
                        var defaultRule = new Model
                                .BidData
                                .MBidTimeIntervalRules
                            {
                                IsDefault = true,
                                DataStatus =
                                    BidManager.Enum
                                        .EDataStatus.Add,
                                Ways
                                    = Pro.Bidding.Enum.BidEnum.EBiddingWays.Product
                            };
                        defaultRule.IntervalStart =
                            0;
                        defaultRule.IntervalEnd =
                            1439;
                        defaultRule.SelKwIds = SelectKeywordUuids; // 多个选择
                        AddIntervalItem(defaultRule);
                    }
                }
                else
                {
                        // Covers zero or several selected keywords. The default row's SelKwIds is
                        // the whole selection list.
                        var defaultRule = new Model
                                .BidData
                                .MBidTimeIntervalRules
                            {
                                IsDefault = true,
                                DataStatus =
                                    BidManager.Enum
                                        .EDataStatus.Add,
                                Ways = Pro.Bidding.Enum.BidEnum.EBiddingWays.Product
                            };
                        defaultRule.IntervalStart =
                            0;
                        defaultRule.IntervalEnd =
                            1439;
                        defaultRule.SelKwIds = SelectKeywordUuids; // 多个选择
                        AddIntervalItem(defaultRule);
                    
                }
            }
            
        }
    }
}
