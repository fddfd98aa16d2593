/*
 * Runs a popup dialog for editing a time-interval bidding setup: whole or partial date range, a
 * schedule interval of 5 to 600, a checkbox for behaviour outside the intervals, and a list of
 * daily interval rules shown as BidTimeIntervalItem rows in StackPanel_TimeInterval. The
 * constructor wires the controls and then calls InitCustomCommonRule. That method loads the
 * settings from the passed item and builds the rule rows from the item's rules, from the database
 * for a single selected keyword, or as one default whole-day rule. On confirm, validation runs
 * first. The controls and rows are then copied into MIntervalSetItem, which is returned through
 * SelectedItem as a new item with Id 40.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Confirmations;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.BidManager.Model;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.BidTimeIntervalSet;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.Enum;
using Pro.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidTimeIntervalSet.xaml 的交互逻辑
    /// </summary>
    public partial class BidTimeIntervalSet : ExControls.Windows.PopupWindow
    {
        /// <summary>
        /// Holds the item passed in; only a successful confirm replaces it with the edited Id 40
        /// item, so after cancel it still holds the original.
        /// </summary>
        private CommonControlItem _selectedItem = null;
        // 获取所选的时间单元
        public CommonControlItem SelectedItem
        {
            get { return _selectedItem; }
        }

        /// <summary>
        /// 数据库连接的唯一id
        /// </summary>
        private Pro.Bidding.SQLite.DBKey TheDBKey = null;

        // 是否文件夹
        private bool IsFolder = false;


        /// <summary>
        /// Keyword ids that are shared by reference as SelKwIds on every rule row built here; the
        /// attribute hides the property from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public List<long> SelectKeywordUuids { get; private set; }


        /// <summary>
        /// Working copy of the settings. It starts empty and is replaced for Id 40 items, and
        /// confirm writes the control values into it before it is handed back.
        /// </summary>
        MBidTimeIntervalSetItem MIntervalSetItem = new MBidTimeIntervalSetItem();


        #region 构造方法 

        /// <summary>
        /// Order matters: controls exist only after InitializeComponent. Handlers are attached
        /// before IsChecked is set so the date panel gets collapsed. IsFolder and
        /// SelectKeywordUuids are set before InitCustomCommonRule reads them.
        /// </summary>
        public BidTimeIntervalSet(Pro.Bidding.SQLite.DBKey dbkey, CommonControlItem tarselectedItem, 
            List<long> SelKeywords, bool isfolder = false) : base()
        {
            InitializeComponent();

            

            TheDBKey = dbkey;
            _selectedItem = tarselectedItem;

            // 清空警告语
            Label_Error.Content = "";

            // 状态切换事件
            this.RadioButton_DateAll.Checked += new RoutedEventHandler(RadioButton_DateAll_Checked);
            this.RadioButton_DatePart.Checked += new RoutedEventHandler(RadioButton_DatePart_Checked);

            // 按钮事件
            this.Button_Sure.Click += new RoutedEventHandler(Button_Sure_Click);
            this.Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);


            // 初始化下拉框
            InitIntervalComboBox();
            this.ComboBox_Interval.SelectionChanged += ComboBox_Interval_SelectionChanged;

            // 默认全时段
            RadioButton_DateAll.IsChecked = true;

            // Gives Id 20/30 and other items an empty rule list, so the folder branch below
            // creates a default rule for them.
            MIntervalSetItem.IntervalRules = new List<MBidTimeIntervalRules>();
            IsFolder = isfolder;
            SelectKeywordUuids = SelKeywords;

            InitCustomCommonRule();
        }

        /// <summary>
        /// Fills the controls in two steps: first the date/interval settings for item Id 20/30 or
        /// 40, then the rule rows, whose source depends on IsFolder.
        /// </summary>
        private void InitCustomCommonRule()
        {
            // With no item, no rows are added, and confirming then stops in
            // CheckAnalysisTimeIntervalRules with its error message.
            if (SelectedItem == null) return;

            if (SelectKeywordUuids == null) SelectKeywordUuids = new List<long>();

            // 赋值： 时间设置、投放
            if (SelectedItem.Id == 30 || SelectedItem.Id == 20)
            {
                // UpdateControls still runs when this cast fails, showing whatever
                // MIntervalSetItem already holds.
                MBidRunWayRange mBidRunWayRange = SelectedItem.Value as MBidRunWayRange;
                if (mBidRunWayRange != null)
                {
                    // Close corresponds to CheckBox_Open being checked, as mapped in
                    // UpdateControls and Button_Sure_Click.
                    MIntervalSetItem.OutOfTimeInterval = EOutOfTimeInterval.Close;
                    MIntervalSetItem.ScheduleInterval = mBidRunWayRange.ScheduleInterval;

                    MIntervalSetItem.StartDate = mBidRunWayRange.StartDate;
                    MIntervalSetItem.EndDate = mBidRunWayRange.EndDate;
                }

                UpdateControls();
            }

            // 赋值： 投放时间段规则
            if (SelectedItem.Id == 40)
            {
                // The settings and their rules are copied from the item, so rows deleted, bounds
                // written back or rules edited here leave the caller's objects as they were when the
                // dialog is cancelled. A failed cast falls back to an empty object so the later
                // IntervalRules access does not hit null.
                var setItem = SelectedItem.Value as MBidTimeIntervalSetItem;
                MIntervalSetItem = new MBidTimeIntervalSetItem();
                if (setItem != null)
                {
                    MIntervalSetItem.OutOfTimeInterval = setItem.OutOfTimeInterval;
                    MIntervalSetItem.ScheduleInterval = setItem.ScheduleInterval;
                    MIntervalSetItem.StartDate = setItem.StartDate;
                    MIntervalSetItem.EndDate = setItem.EndDate;
                    MIntervalSetItem.IntervalRules = setItem.IntervalRules?.ConvertAll(r => { var c = r.Copy(); c.IsDefault = r.IsDefault; c.DataStatus = r.DataStatus; return c; });
                }

                UpdateControls();
            }

            // 处理规则
            if (IsFolder)
            {
                // 创建一条新规则
                if (MIntervalSetItem.IntervalRules == null || MIntervalSetItem.IntervalRules.Count <= 0)
                {
                    // IntervalEnd is in minutes of the day: TicksPerDay / TicksPerMinute = 1440,
                    // minus 1 gives 1439, i.e. 23:59.
                    MBidTimeIntervalRules mb = new MBidTimeIntervalRules()
                    {
                        IsDefault = true,                   // 说明这是个默认规则
                        DataStatus = EDataStatus.Update,    // 更新状态
                        Ways = BidEnum.EBiddingWays.Reducing_Price_CTR, // 降低出价
                        IntervalStart = 0,              //每日开始时间： 凌晨 0：00
                        IntervalEnd = TimeSpan.TicksPerDay / TimeSpan.TicksPerMinute - 1, //每日结束时间：晚上 23：59
                        SelKwIds = SelectKeywordUuids
                    };

                    AddIntervalItem(mb);
                }
                else
                {
                    // Folder mode reuses the item's own rules and points each at the keyword list
                    // passed in.
                    foreach (var v in MIntervalSetItem.IntervalRules)
                    {
                        v.SelKwIds = SelectKeywordUuids;
                        AddIntervalItem(v);
                    }
                }
            }
            else
            {
                // Outside folder mode, the constructor's keyword list is discarded and rebuilt
                // from the keys of BBidKeyword.SelectIndexDic.
                SelectKeywordUuids = new List<long>();
                if (BBidKeyword.SelectIndexDic != null && BBidKeyword.SelectIndexDic.Count > 0)
                {
                    foreach (var v in BBidKeyword.SelectIndexDic) SelectKeywordUuids.Add(v.Key);
                }

                // Stored rules are loaded only when exactly one keyword is selected; zero or
                // several keywords get a fresh default rule instead.
                if(SelectKeywordUuids.Count == 1)
                {
                    var dc = BBidTimeIntervalRules.GetIntervalRulesByKwId(TheDBKey, SelectKeywordUuids[0]);
                    if (dc != null && dc != null && dc.Count > 0)
                    {
                        foreach (var v in dc)
                        {
                            v.SelKwIds = SelectKeywordUuids;
                            AddIntervalItem(v);
                        }
                    }
                    else
                    {
                        MBidTimeIntervalRules mb = new MBidTimeIntervalRules()
                        {
                            IsDefault = true,                   // 说明这是个默认规则
                            DataStatus = EDataStatus.Update,    // 更新状态
                            Ways = BidEnum.EBiddingWays.Reducing_Price_CTR, // 降低出价
                            IntervalStart = 0,              //每日开始时间： 凌晨 0：00
                            IntervalEnd = TimeSpan.TicksPerDay / TimeSpan.TicksPerMinute - 1, //每日结束时间：晚上 23：59
                            SelKwIds = SelectKeywordUuids
                        };

                        AddIntervalItem(mb);
                    }
                }
                else
                {
                    MBidTimeIntervalRules mb = new MBidTimeIntervalRules()
                    {
                        IsDefault = true,                   // 说明这是个默认规则
                        DataStatus = EDataStatus.Update,    // 更新状态
                        Ways = BidEnum.EBiddingWays.Reducing_Price_CTR, // 降低出价
                        IntervalStart = 0,              //每日开始时间： 凌晨 0：00
                        IntervalEnd = TimeSpan.TicksPerDay / TimeSpan.TicksPerMinute - 1, //每日结束时间：晚上 23：59
                        SelKwIds = SelectKeywordUuids
                    };

                    AddIntervalItem(mb);
                }
            }
           
        }


        /// <summary>
        /// Index 6 is the custom entry; clearing the text means GetIntervalComboBoxText rejects the
        /// value until a number is typed.
        /// </summary>
        private void ComboBox_Interval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ComboBox_Interval.SelectedIndex == 6)
            {
                this.ComboBox_Interval.Text = "";
                this.ComboBox_Interval.Focus();
            }
        }

        #endregion 


        #region 事件


        /// <summary>
        /// Clears the error label when the input box is pressed.
        /// </summary>
        private void PVValueExpressionbox_InputBoxMouseDown(object sender, MouseButtonEventArgs e)
        {
            Label_Error.Content = "";
        }
        
        /// <summary>
        /// Closes without setting DialogResult, so SelectedItem stays the original item.
        /// </summary>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e) { this.Close(); }
        /// <summary>
        /// Each check stops on failure, leaves the dialog open and relies on the callee having set
        /// Label_Error. Only when every check passes are the fields written and DialogResult set.
        /// An exception is logged and keeps the dialog open.
        /// </summary>
        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.TimeSet, 4005001, TrackBiddingManager.DO_CLICK, "");

                if (!RightChecker.CheckCtbRight(true)) return;

                // Also writes each row's time slot into its rule model, as a side effect of
                // AnalysisIntervalItem.
                if (!CheckAnalysisTimeIntervalRules()) return;

                int interval = 30;
                if (!GetIntervalComboBoxText(out interval)) return;

                DateTime StartDate, EndDate;
                if (!GetDateTimeRanDatePiker(out StartDate, out EndDate)) return;

               
                // Checked means Close, the reverse of the checkbox name, matching UpdateControls.
                MIntervalSetItem.OutOfTimeInterval = (CheckBox_Open.IsChecked == true) ? EOutOfTimeInterval.Close : EOutOfTimeInterval.Open;
                MIntervalSetItem.StartDate = StartDate;
                MIntervalSetItem.EndDate = EndDate;
                MIntervalSetItem.ScheduleInterval = interval;
                

                // Saves the rules in panel order; the sorted list used during validation is
                // discarded.
                MIntervalSetItem.IntervalRules = AnalysisIntervalItem();

                _selectedItem = new CommonControlItem
                {
                    Id = 40,
                    Value = MIntervalSetItem,
                    Text = BidEnum.EBiddingWays.Custom_Common_Rule.GetAttachBinderData()
                };

                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("BidTimeIntervalSet.xaml.cs Button_Sure_Click Error: ", ex);
            }
        }


        private void RadioButton_DatePart_Checked(object sender, RoutedEventArgs e)
        {
            Label_Error.Content = "";
            this.StackPanel_Date.Visibility = Visibility.Visible;
        }
        private void RadioButton_DateAll_Checked(object sender, RoutedEventArgs e)
        {
            Label_Error.Content = "";
            this.StackPanel_Date.Visibility = Visibility.Collapsed;
        }
        #endregion





        /// <summary>
        /// Item index 6 must stay the custom entry that ComboBox_Interval_SelectionChanged looks
        /// for. Index 2 makes 20 the default.
        /// </summary>
        private void InitIntervalComboBox()
        {
            ComboBox_Interval.Items.Add("5");
            ComboBox_Interval.Items.Add("10");
            ComboBox_Interval.Items.Add("20");
            ComboBox_Interval.Items.Add("30");
            ComboBox_Interval.Items.Add("60");
            ComboBox_Interval.Items.Add("120");
            ComboBox_Interval.Items.Add("自定义");
            ComboBox_Interval.SelectedIndex = 2;
        }

        /// <summary>
        /// 必须调用！
        /// </summary>
        private bool GetIntervalComboBoxText(out int a)
        {
            // TryParse overwrites this with 0 on failure, so the 30 only matters when the method
            // is not reached.
            a = 30;
            if (!int.TryParse(ComboBox_Interval.Text.Trim(), out a))
            {
                Label_Error.Content = "请输入有效的时间单元数字";
                return false;
            }

            // Inclusive range: 5 and 600 pass, 4 and 601 fail.
            if (a > 600 || a < 5)
            {
                Label_Error.Content = "有效的时间单元范围在5~600之间";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        private bool GetDateTimeRanDatePiker(out DateTime StartDate, out DateTime EndDate)
        {
            // These are the values returned for the whole-range choice: start is the current
            // moment and end is MyTools.EndDateTime.
            StartDate = DateTime.Now;
            EndDate = MyTools.EndDateTime;

            if ((bool)this.RadioButton_DateAll.IsChecked)
            {
                return true;
            }
            else
            {
                if (!DatePicker_StartDate.SelectedDate.HasValue)
                {
                    Label_Error.Content = "请输入有效的起始时间";
                    DatePicker_StartDate.Focus();
                    return false;
                }
                StartDate = DatePicker_StartDate.SelectedDate.Value;

                // A negative day difference from today rejects the date; the same test is applied
                // to the end date and then the end against the start.
                if (MyTools.GetDateTimeDaysDiff(StartDate, DateTime.Now) < 0)
                {
                    Label_Error.Content = "请输入有效的起始时间，起始时间必须大于当前时间";
                    DatePicker_StartDate.Focus();
                    return false;
                }
                // 起始时间
                StartDate = DateTime.Parse(StartDate.ToString("yyyy-MM-dd"));


                if (!DatePicker_EndDate.SelectedDate.HasValue)
                {
                    Label_Error.Content = "请输入有效的结束时间";
                    DatePicker_EndDate.Focus();
                    return false;
                }
                EndDate = DatePicker_EndDate.SelectedDate.Value;

                if (MyTools.GetDateTimeDaysDiff(EndDate, DateTime.Now) < 0)
                {
                    Label_Error.Content = "请输入有效的结束时间，结束时间必须大于当前时间";
                    DatePicker_EndDate.Focus();
                    return false;
                }
                if (MyTools.GetDateTimeDaysDiff(EndDate, StartDate) < 0)
                {
                    Label_Error.Content = "请输入有效的结束时间，结束时间必须大于起始时间";
                    DatePicker_EndDate.Focus();
                    return false;
                }
                // 结束时间
                EndDate = DateTime.Parse(EndDate.ToString("yyyy-MM-dd"));
                // Turns the end day into its last millisecond: a pick of the 5th becomes the 5th
                // at 23:59:59.999.
                EndDate = EndDate.AddDays(1).AddMilliseconds(-1);

                return true;
            }
        }

      
        /// <summary>
        /// Each row gets this method and RemoveIntervalItem as callbacks, so rows can add new rules
        /// and remove themselves. The default flag is set by position: a sole row becomes default,
        /// and once a second row exists the first row is marked non-default.
        /// </summary>
        private BidTimeIntervalItem AddIntervalItem(MBidTimeIntervalRules a)
        {
            BidTimeIntervalItem bbb = new BidTimeIntervalItem(a, AddIntervalItem, RemoveIntervalItem);
            this.StackPanel_TimeInterval.Children.Add(bbb);

            if(this.StackPanel_TimeInterval.Children.Count > 1)
            {
                var i = this.StackPanel_TimeInterval.Children[0] as BidTimeIntervalItem;
                // Returns without touching flags when the first child is not a rule row.
                if (i == null) return bbb;

                // 非默认的
                i.MIntervalRules.IsDefault = false;
            }
            else if (this.StackPanel_TimeInterval.Children.Count == 1)
            {
                bbb.MIntervalRules.IsDefault = true;      // 设置为默认的
            }

            return bbb;
        }

        /// <summary>
        /// The panel never becomes empty. Removing the last row only resets it through SetDefault
        /// after confirmation; otherwise the row is removed after confirmation.
        /// </summary>
        private void RemoveIntervalItem(BidTimeIntervalItem a)
        {
            if (a == null) this.Label_Error.Content = "请选择需要删除的投放规则";
            else if (this.StackPanel_TimeInterval.Children.Count == 1)
            {
                 if (ExControls.Windows.MessageDialog.Show("投放规则必须有且仅有一条默认规则，\n您确认重置这条默认规则吗？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;

                // 重置默认规则
                a.SetDefault();
            }
            else
            {
                if (ExControls.Windows.MessageDialog.Show("您确认删除此条投放规则吗？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;

                // 关键代码
                this.StackPanel_TimeInterval.Children.Remove(a);

                // 处理一下数据库中的记录
                a.MIntervalRules.DataStatus = EDataStatus.Delete;

                // When one row is left, it becomes the default again.
                if (this.StackPanel_TimeInterval.Children.Count <= 1)
                {
                    // 给第一个设置为默认的
                    var i = this.StackPanel_TimeInterval.Children[0] as BidTimeIntervalItem;
                    if (i == null) return;

                    i.MIntervalRules.IsDefault = true;      // 设置为默认的
                }
            }
        }

        /// <summary>
        /// Copies each row's time slot control values into that row's rule model and returns those
        /// same model instances, skipping children that are not rule rows.
        /// </summary>
        private List<MBidTimeIntervalRules> AnalysisIntervalItem()
        {
            List<MBidTimeIntervalRules> a = new List<MBidTimeIntervalRules>();
            if (StackPanel_TimeInterval.Children.Count <= 0) return a;

            foreach(var v in StackPanel_TimeInterval.Children)
            {
                var i = v as BidTimeIntervalItem;
                if(i != null)
                {
                    i.MIntervalRules.IntervalStart = i.UTimeSlot_TimeInterval.IntervalStart;
                    i.MIntervalRules.IntervalEnd = i.UTimeSlot_TimeInterval.IntervalEnd;
                    a.Add(i.MIntervalRules);
                }
            }

            return a; 
        }

        /// <summary>
        /// Rejects an empty rule list, overlapping intervals, intervals not longer than the
        /// schedule interval, and rules with IsSetRule false.
        /// </summary>
        private bool CheckAnalysisTimeIntervalRules()
        {
            List<MBidTimeIntervalRules> a = AnalysisIntervalItem();
            if (a.Count <= 0)
            {
                Label_Error.Content = "系统错误，请退出创建新的计划";
                return false;
            }

            // Sorting by start lets the overlap check compare only neighbours.
            a.Sort((x, y) => {
                if (x.IntervalStart > y.IntervalStart) return 1;
                else if (x.IntervalStart < y.IntervalStart) return -1;
                return 0;
            });

            var minutes = 30;
            if (!GetIntervalComboBoxText(out minutes)) return false;

            // 检查范围是否存在交叉
            for(int i = 0; i < a.Count; i++)
            {
                var v = a[i];

                if (i >= a.Count - 1)
                    continue;

                var v2 = a[i + 1];
                // Touching intervals count as overlap: 0–600 followed by 600–900 is rejected, but
                // 601–900 passes.
                if (v.IntervalEnd >= v2.IntervalStart)
                {
                    Label_Error.Content = "请输入有效的时间段！，请确保时间段不能相互覆盖";
                    return false;
                }
            }

            // 检查设置的时间间隔,1代表1分钟
            foreach (var v in a)
            {
                // With an interval of 20, a rule from 0 to 20 is rejected and 0 to 21 passes.
                if (v.IntervalStart + 1 * minutes >= v.IntervalEnd)
                {
                    Label_Error.Content = "请输入有效的时间段！，请确保投放时间段大于1分钟";
                    return false;
                }

                if (v.IsSetRule == false)
                {
                    Label_Error.Content = "请输入有效的时间段！，请选择时间段内投放规则";
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Loads MIntervalSetItem into the controls. Dates are treated as the whole range when
        /// either bound falls on the same day as MyTools' start or end sentinel; otherwise the
        /// pickers are filled and the partial option is chosen.
        /// </summary>
        private void UpdateControls()
        {
            if (MyTools.GetDateTimeDaysDiff(MIntervalSetItem.StartDate, MyTools.StartDateTime) == 0 ||
                            MyTools.GetDateTimeDaysDiff(MIntervalSetItem.EndDate, MyTools.EndDateTime) == 0)
            {
                RadioButton_DateAll.IsChecked = true;
            }
            else
            {
                DatePicker_StartDate.SelectedDate = MIntervalSetItem.StartDate;
                DatePicker_EndDate.SelectedDate = MIntervalSetItem.EndDate;
                RadioButton_DatePart.IsChecked = true;
            }

            ComboBox_Interval.Text = MIntervalSetItem.ScheduleInterval.ToString();

            CheckBox_Open.IsChecked = MIntervalSetItem.OutOfTimeInterval == EOutOfTimeInterval.Close;

        }
        

    }
}
