/*
 * A WPF user control that edits one keyword bidding rule: maximum and minimum price, region,
 * speed, priority, target rank, what to do when the price falls past the maximum, and the run
 * schedule. It holds the rule in two models, an MBidTimeIntervalRules that most handlers write to
 * and an MBidKeywordRules that also carries the schedule. The CurrRules and MIntervalRules
 * accessors copy the shared fields between them. On Loaded it fills every combo box from the model
 * while IsLoadData is true, so the selection handlers ignore those changes. After that, each
 * click, key or focus handler writes the user's choice back into the model, and BuildRuns turns a
 * run-way choice into schedule fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using Pro.Bidding.SQLite;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.BidShenma.Common;
using Pro.Bidding.Model.Common;
using Pro.Bidding.BidEnum;

using Pro.BidShenma.Client.Common;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// CenterRuleEditCopy.xaml 的交互逻辑
    /// </summary>
    public partial class CenterRuleEditCopy : UserControl
    {
        /// <summary>
        /// Attached property registered in the static constructor under the name WayVisibility,
        /// with Collapsed as its default; it decides whether Loaded reads the rule from DataContext
        /// and whether the run-way box is filled.
        /// </summary>
        public static readonly DependencyProperty WayVisibilityProperty;

        DBKey mDBKey = null; //数据库Key   

        /// <summary>
        /// True while DataSourceBand fills the controls; every handler returns early while it is
        /// set, so setting SelectedValue or SelectedIndex during loading does not write back into
        /// the rule.
        /// </summary>
        public bool IsLoadData { get; set; } = false;

        /// <summary>
        /// Supplies the item lists (price types, regions, speeds, priorities, target ranks,
        /// strategies, run ways) that DataSourceBand binds as ItemsSource.
        /// </summary>
        public CommonDataSource EditorDataSource { get; private set; } = new CommonDataSource();

        /// <summary>
        /// Keyword ids handed to the region and time-interval dialogs; taken from the constructor
        /// or, on Loaded, from the DataContext rule's SelKwIds.
        /// </summary>
        public List<long> SelectKeywordUuids { get; private set; } = new List<long>(); //关键词列表

        /// <summary>
        /// Reading this first copies the shared fields from MIntervalRules into mBidRule, so the
        /// returned object is current; setting it keeps the given object itself and copies its
        /// shared fields into MIntervalRules.
        /// </summary>
        public MBidKeywordRules CurrRules { get { ConvertToMBidRule(); return mBidRule; }
            set { mBidRule = value; ConvertToMBidTimeIntervalRule(); } }

        /// <summary>
        /// Setting this copies the new rule's shared fields into mBidRule; a null value ends up
        /// replaced by a default rule inside ConvertToMBidRule.
        /// </summary>
        public MBidTimeIntervalRules MIntervalRules { get { return mRules; }
            set { mRules = value; ConvertToMBidRule(); } }

        /// <summary>
        /// Keyword-rule form of the edited rule, and the only place the schedule fields (Ways,
        /// dates, OptHours, time intervals) live, because the two convert methods do not copy them.
        /// </summary>
        private MBidKeywordRules mBidRule = new MBidKeywordRules();

        /// <summary>
        /// Time-interval form of the edited rule; the region, price, rank, speed, priority and
        /// strategy handlers write here.
        /// </summary>
        private MBidTimeIntervalRules mRules = new MBidTimeIntervalRules();

        public Visibility WayVisibility
        {
            get { return (Visibility)GetValue(WayVisibilityProperty); }
            set { SetValue(WayVisibilityProperty, value); }
        }

        static CenterRuleEditCopy()
        {
            // The registration names CenterRuleEditor as the owner type, with a default of
            // Collapsed.
            WayVisibilityProperty = DependencyProperty.RegisterAttached("WayVisibility", typeof(Visibility), typeof(CenterRuleEditor), new PropertyMetadata(Visibility.Collapsed));
        }

        /// <summary>
        /// With this constructor WayVisibility stays Collapsed, so Loaded takes the rule from
        /// DataContext and DataSourceBand stops before filling the run-way box while the control
        /// itself is Visible.
        /// </summary>
        public CenterRuleEditCopy()
        {
            InitializeComponent();
            this.Loaded += CenterRuleEditCopy_OnLoaded;
            //--
            ComboBox_Speed.SelectionChanged += Speed_OnSelectionChanged;
            ComboBox_Priority.SelectionChanged += Priority_OnSelectionChanged;
        }

        /// <summary>
        /// Edits a given keyword rule without using DataContext; the schedule part of the editor is
        /// filled, because WayVisibility is Visible.
        /// </summary>
        public CenterRuleEditCopy(DBKey dbkey, MBidKeywordRules rules, List<long> keywordids)
        {
            // Set before InitializeComponent and before Loaded can fire, so OnLoaded skips reading
            // DataContext and keeps the rule passed in here.
            WayVisibility = Visibility.Visible;
            InitializeComponent();
            this.Loaded += CenterRuleEditCopy_OnLoaded;
            //--
            ComboBox_Speed.SelectionChanged += Speed_OnSelectionChanged;
            ComboBox_Priority.SelectionChanged += Priority_OnSelectionChanged;

            // Goes through the CurrRules setter, which stores the object and fills MIntervalRules
            // from it before the controls are bound on Loaded.
            CurrRules = rules;
            mDBKey = dbkey;
            SelectKeywordUuids = keywordids;
        }


        #region 数据处理流程的方法
        private void CenterRuleEditCopy_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only the DataContext mode replaces the rule here; in constructor mode the rule has
            // already been set.
            if (this.WayVisibility != Visibility.Visible)
            {
                // A DataContext that is not an MBidTimeIntervalRules gives null; the setter then
                // reaches ConvertToMBidRule, which puts a default rule in its place, so SelKwIds
                // is read from that default.
                MIntervalRules = this.DataContext as MBidTimeIntervalRules;
                SelectKeywordUuids = MIntervalRules.SelKwIds;
            }
            //--
            DataSourceBand();
        }

        private void BidMode_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
        }

        private void Speed_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
            // Stores the selected Id unboxed as an int.
            if (ComboBox_Speed.SelectedValue != null)
                MIntervalRules.IsEnableEstimate = (int)ComboBox_Speed.SelectedValue;
        }
        /// <summary>
        /// Handles a click on an option of the region box; an option with Id 0 stops region
        /// placement, and any other option opens the region picker.
        /// </summary>
        private void Region_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The check sits inside the try, so a click during loading returns without
                // logging.
                if (IsLoadData) return;
                CommonControlItem item = (sender as Border).Tag as CommonControlItem;
                if (item == null) return;
                // The click is tracked for the option chosen before anything else happens,
                // including for a picker that is later cancelled.
                if (item.Id == 0) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 3001000L, "地域-不投放");
                else if (item.Id == 1) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 3002000L, "地域-选择地域");
                // The Tag takes the clicked option before the picker opens, so cancelling the
                // picker leaves the Tag on that option while MIntervalRules keeps its old region.
                ComboBox_Region.Tag = item;
                // With Id 0 the region code is cleared to 0 and the label shows the text attached
                // to ExcludeRegion.
                if (item.Id == 0)
                {
                    MIntervalRules.RegionType = ERegionType.ExcludeRegion;
                    MIntervalRules.Region = 0;
                    //--
                    ExLabelboBox.SetLabelText(ComboBox_Region, ERegionType.ExcludeRegion.GetAttachBinderData());
                }
                else
                {
                    // Reads back the option just stored in the Tag; its Id becomes the region type
                    // passed to the picker.
                    CommonControlItem citem = ComboBox_Region.Tag as CommonControlItem;
                    int regiontye = Convert.ToInt32(citem.Id);
                    //--
                    BidSelectRegion window = new BidSelectRegion(SetMainManager.CurrentDBKey,SelectKeywordUuids, regiontye);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    if (window.ShowDialog().Value)
                    {
                        MBidRegionItemView mview = window.SelectedItem;
                        // A picked region whose text is that placeholder string has its label
                        // looked up again from its region code.
                        if (mview.RegionText == "地址解析")
                            mview.RegionText = Pro.BidShenma.Common.RegionManagerSHC.GetRegionText(mview.RegionCode);
                        ExLabelboBox.SetLabelText(ComboBox_Region, mview.RegionText);
                        MIntervalRules.RegionType = ERegionType.BidRegion;
                        MIntervalRules.Region = mview.RegionCode;
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("地域-编辑", ex);
            }
        }
        //排名目标	
        private void TargetRank_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clears the error mark on the target-rank box at every click, before the load
                // guard, so the mark goes away even while loading.
                RegionPriceShowDisplay(EDisplayType.RankTarget, false);
                if (IsLoadData) return;
                CommonControlItem item = (sender as Border).Tag as CommonControlItem;
                if (item == null) return;
                // Options with an Id other than 300 map straight to a rank range; 300 opens the
                // custom rank dialog.
                if (item.Id != 300) //非自定义
                {
                    EBiddingRulesType rt = default(EBiddingRulesType);
                    int abegin = 0;
                    int aend = 0;
                    // Converts the option into a rule type and begin/end ranks; only when that
                    // succeeds do the Tag and the rule change, but the label below shows the
                    // clicked text either way.
                    if (CommonDataSource.GetTargetRankValue(item, ref rt, ref abegin, ref aend))
                    {
                        ComboBox_TargetRank.Tag = item;
                        MIntervalRules.Type = rt;
                        MIntervalRules.AdRankBegin = abegin;
                        MIntervalRules.AdRankEnd = aend;
                    }
                    ExLabelboBox.SetLabelText(ComboBox_TargetRank, item.Text);
                    return;
                }
                //------选中自定义------
                CommonControlItem customitem = ComboBox_TargetRank.Tag as CommonControlItem;
                // The dialog is seeded with the previous Tag, which may be null if no rank was
                // set.
                BidSelectRank window = new BidSelectRank(customitem);
                window.Owner = System.Windows.Application.Current.MainWindow;
                if (window.ShowDialog().Value)
                {
                    EBiddingRulesType rt = default(EBiddingRulesType);
                    int abegin = 0;
                    int aend = 0;

                    if (CommonDataSource.GetTargetRankValue(window.SelectedItem, ref rt, ref abegin, ref aend))
                    {
                        ComboBox_TargetRank.Tag = window.SelectedItem;
                        MIntervalRules.Type = rt;
                        MIntervalRules.AdRankBegin = abegin;
                        MIntervalRules.AdRankEnd = aend;
                    }
                    ExLabelboBox.SetLabelText(ComboBox_TargetRank, window.SelectedItem.Text);
                    //--
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("排名目标-编辑", ex);
            }
        }
        /// <summary>
        /// Set to true by RegionPriceShowDisplay whenever it shows or clears an error mark.
        /// </summary>
        private bool mVerifyingByPrice = false;
        /// <summary>
        /// Stores the selected Id as an EPriority.
        /// </summary>
        private void Priority_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
            if (ComboBox_Priority.SelectedValue != null)
                MIntervalRules.Priority = (EPriority)ComboBox_Priority.SelectedValue;
        }
        /// <summary>
        /// Handles a click on an option of the falling-past-maximum box; option Ids 0 to 3 are
        /// tracked, and 3 opens a custom restore-price dialog.
        /// </summary>
        private void OverMaxPrice_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsLoadData) return;
            CommonControlItem item = (sender as Border).Tag as CommonControlItem;
            // There is no null check on the clicked option, so a Border without a
            // CommonControlItem Tag throws here, outside any try.
            if (item.Id == 0) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 6001000L, "下滑超过最高限价-暂停投放此关键词");
            else if (item.Id == 2) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 6002000L, "下滑超过最高限价-使用当前抵达价格");
            else if (item.Id == 1) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 6003000L, "下滑超过最高限价-强制恢复出价");
            else if (item.Id == 3) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 6004000L, "下滑超过最高限价-自定义策略价格");
            //--
            if (item.Id == 3)
            {
                // The custom dialog starts from the box's Tag and current SelectedIndex.
                CommonControlItem customitem = null;
                customitem = ComboBox_OverMaxPrice.Tag as CommonControlItem;
                BidSelectRestorePrice window = new BidSelectRestorePrice(customitem, ComboBox_OverMaxPrice.SelectedIndex);
                window.Owner = System.Windows.Application.Current.MainWindow;
                if (window.ShowDialog().Value)
                {
                    // The dialog's chosen entry supplies both the strategy (its Id) and the
                    // restore price (its Value); if it is null nothing changes.
                    item = window.SelectedItem.mselectedItem;
                    if (item != null)
                    {
                        // For the custom strategy the label shows the price itself, for example a
                        // Value of 2.5 shows "2.5".
                        ExLabelboBox.SetLabelText(ComboBox_OverMaxPrice, item.Value.ToDouble().ToString());
                        MIntervalRules.Strategy = (EBiddingRulesStrategy)item.Id;
                        MIntervalRules.RestorePrice = item.Value.ToDouble();
                    }
                }
            }
            else
            {
                // A fixed option shows its own text and takes its Id as the strategy and its
                // Value, as a double, as the restore price.
                ExLabelboBox.SetLabelText(ComboBox_OverMaxPrice, item.Text);
                if (item != null)
                {
                    MIntervalRules.Strategy = (EBiddingRulesStrategy)item.Id;
                    MIntervalRules.RestorePrice = item.Value.ToDouble();
                }
            }
        }

        /// <summary>
        /// Handles a click on an option of the run-way box: Ids 0 and 10 apply at once, while 20,
        /// 30 and 40 first open their own schedule dialog.
        /// </summary>
        private void RunWay_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (IsLoadData) return;
                CommonControlItem item = (sender as Border).Tag as CommonControlItem;
                if (item == null) return;
                if (item.Id == 0) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 4001000L, "投放时间-立即投放");
                else if (item.Id == 10) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 4002000L, "投放时间-选择一个投放时间");
                else if (item.Id == 20) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 4003000L, "投放时间-从某年到某年中某天/周");
                else if (item.Id == 30) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 4004000L, "投放时间-自定义将多个时间串在一起");
                else if (item.Id == 40) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.V2_EditBidRule, 4005000L, "投放时间-时间段");
                //--
                if (item.Id == 0 || item.Id == 10)
                {
                    // The Tag must be set before BuildRuns, because BuildRuns reads the schedule
                    // from the Tag.
                    ComboBox_RunWay.Tag = item;
                    // Writes Ways and the schedule fields into CurrRules from the item just stored
                    // in the Tag.
                    BuildRuns();
                    ExLabelboBox.SetLabelText(ComboBox_RunWay, item.Text);
                }
                else if (item.Id == 20)
                {
                    CommonControlItem customitem = null;
                    customitem = ComboBox_RunWay.Tag as CommonControlItem;
                    BidSelectOnceTime window = new BidSelectOnceTime(customitem);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    if (window.ShowDialog().Value)
                    {
                        ComboBox_RunWay.Tag = window.SelectedItem;
                        BuildRuns();
                        ExLabelboBox.SetLabelText(ComboBox_RunWay, window.SelectedItem.Text);
                    }
                }
                else if (item.Id == 30)
                {
                    CommonControlItem customitem = ComboBox_RunWay.Tag as CommonControlItem;
                    //--
                    BidSelectLoopSchedule window = new BidSelectLoopSchedule(customitem);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    if (window.ShowDialog().Value)
                    {
                        ComboBox_RunWay.Tag = window.SelectedItem;
                        BuildRuns();
                        ExLabelboBox.SetLabelText(ComboBox_RunWay, window.SelectedItem.Text);
                    }
                }
                else if (item.Id == 40)
                {
                    //投放时间-时间段
                    CommonControlItem customitem = ComboBox_RunWay.Tag as CommonControlItem;
                    // The time-interval dialog also gets the current database key and the selected
                    // keyword ids, along with the previous Tag.
                    BidTimeIntervalSet window = new BidTimeIntervalSet(SetMainManager.CurrentDBKey, customitem,
                        SelectKeywordUuids, true);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    if (window.ShowDialog().Value)
                    {
                        ComboBox_RunWay.Tag = window.SelectedItem;
                        BuildRuns();
                        ExLabelboBox.SetLabelText(ComboBox_RunWay, window.SelectedItem.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("投放时间-编辑", ex);
            }
        }

        //--
        private void DataSourceBand()
        {
            try
            {
                // Price-box key and focus handlers are attached each time this runs, which is on
                // every Loaded.
                InitPriceControlEvents();
                //--------------------------------
                IsLoadData = true;

                ComboBox_MaxPrice.SelectedValuePath = "Id";
                ComboBox_MaxPrice.DisplayMemberPath = "Text";
                ComboBox_MaxPrice.ItemsSource = EditorDataSource.MaxPriceSource;
                // A positive maximum chooses the type entry by index, with 1 paired with the fixed
                // type FBP and 0 with the ratio type, and records that type in the box; zero or
                // less shows an empty field with a required-entry prompt.
                if (MIntervalRules.MaxBid > 0)
                {
                    if (MIntervalRules.MaxBidType == EFixedBidType.FBP)
                    {
                        ComboBox_MaxPrice.SelectedIndex = 1;
                        ComboBox_MaxPrice.SetBidTypeText("固");
                        //--
                        ComboBox_MaxPrice.ResetRecord(EFixedBidType.FBP);
                    }
                    else
                    {
                        ComboBox_MaxPrice.SelectedIndex = 0;
                        ComboBox_MaxPrice.SetBidTypeText("比");
                        //--
                        ComboBox_MaxPrice.ResetRecord(EFixedBidType.RPP);
                    }

                    // Shown with two decimals, for example 1.5 becomes "1.50".
                    ComboBox_MaxPrice.SetPriceText(MIntervalRules.MaxBid.ToString("0.00"));
                    ComboBox_MaxPrice.SetDefaultTextBlock(string.Empty);
                }
                else
                {
                    ComboBox_MaxPrice.SelectedIndex = 0;
                    ComboBox_MaxPrice.SetPriceText(string.Empty);
                    ComboBox_MaxPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                }

                ComboBox_Region.SelectedValuePath = "Id";
                ComboBox_Region.DisplayMemberPath = "Text";
                ComboBox_Region.ItemsSource = EditorDataSource.RegionSource;
                // The region label item carries the region code as its Id; code 0 shows as
                // nationwide, and any other code is looked up by RegionManagerSHC.
                CommonControlItem regionitem = new CommonControlItem() { Id = MIntervalRules.Region };
                if (MIntervalRules.Region == 0)
                    regionitem.Text = "全国";
                else
                    regionitem.Text = Pro.BidShenma.Common.RegionManagerSHC.GetRegionText(MIntervalRules.Region);
                ComboBox_Region.Tag = regionitem;
                ExLabelboBox.SetLabelText(ComboBox_Region, regionitem.Text);

                ComboBox_Speed.SelectedValuePath = "Id";
                ComboBox_Speed.DisplayMemberPath = "Text";
                ComboBox_Speed.ItemsSource = EditorDataSource.SpeedSource;
                // The stored int is cast to EEnableEstimate so it matches the type of the items'
                // Id values.
                ComboBox_Speed.SelectedValue = (EEnableEstimate)MIntervalRules.IsEnableEstimate;

                ComboBox_BidModem.SelectedValuePath = "Id";
                ComboBox_BidModem.DisplayMemberPath = "Text";
                ComboBox_BidModem.ItemsSource = EditorDataSource.BidModeSource;
                // The bid mode is always set to the traditional rank-target rule, whatever the
                // rule holds.
                ComboBox_BidModem.SelectedValue = ERankTypeState.TraditionnalBidRankTargetRule;

                ComboBox_Priority.SelectedValuePath = "Id";
                ComboBox_Priority.DisplayMemberPath = "Text";
                ComboBox_Priority.ItemsSource = EditorDataSource.PrioritySource;
                ComboBox_Priority.SelectedValue = MIntervalRules.Priority;

                ComboBox_TargetRank.SelectedValuePath = "Id";
                ComboBox_TargetRank.DisplayMemberPath = "Text";
                ComboBox_TargetRank.ItemsSource = EditorDataSource.TargetRankSource;

                // Turns the rule type and rank range back into a list item; null or Id -1 means no
                // item matches, and the box is left empty with a required prompt.
                CommonControlItem citem = CommonDataSource.GetTargetRankItem(MIntervalRules.Type, MIntervalRules.AdRankBegin, MIntervalRules.AdRankEnd);
                if (citem == null || citem.Id == -1)
                {
                    ComboBox_TargetRank.Tag = null;
                    ExLabelboBox.SetDefaultText(ComboBox_TargetRank, "请选择排名目标(必填)");
                    ExLabelboBox.SetLabelText(ComboBox_TargetRank, string.Empty);
                }
                else
                {
                    ComboBox_TargetRank.Tag = citem;
                    ExLabelboBox.SetLabelText(ComboBox_TargetRank, citem.Text);
                }

                ComboBox_MinPrice.SelectedValuePath = "Id";
                ComboBox_MinPrice.DisplayMemberPath = "Text";
                ComboBox_MinPrice.ItemsSource = EditorDataSource.MinPriceSource;
                // Same handling as the maximum price: index 1 with "固" for FBP, index 0 with "比"
                // otherwise, and two decimals.
                if (MIntervalRules.MinBid > 0)
                {
                    if (MIntervalRules.MinBidType == EFixedBidType.FBP)
                    {
                        ComboBox_MinPrice.SelectedIndex = 1;
                        ComboBox_MinPrice.SetBidTypeText("固");
                        //--
                        ComboBox_MinPrice.ResetRecord(EFixedBidType.FBP);
                    }
                    else
                    {
                        ComboBox_MinPrice.SelectedIndex = 0;
                        ComboBox_MinPrice.SetBidTypeText("比");
                        //--
                        ComboBox_MinPrice.ResetRecord(EFixedBidType.RPP);
                    }

                    ComboBox_MinPrice.SetPriceText(MIntervalRules.MinBid.ToString("0.00"));
                    ComboBox_MinPrice.SetDefaultTextBlock(string.Empty);
                }
                else
                {
                    ComboBox_MinPrice.SelectedIndex = 0;
                    ComboBox_MinPrice.SetPriceText(string.Empty);
                    ComboBox_MinPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                }

                ComboBox_OverMaxPrice.SelectedValuePath = "Id";
                ComboBox_OverMaxPrice.DisplayMemberPath = "Text";
                ComboBox_OverMaxPrice.ItemsSource = EditorDataSource.RulesStrategySource;
                // Under RecoveryPrice the label shows the restore price as a number; any other
                // strategy shows its attached text.
                ComboBox_OverMaxPrice.SelectedValue = MIntervalRules.Strategy;
                string overpricetxt = MIntervalRules.Strategy.GetAttachBinderData();
                if (MIntervalRules.Strategy == EBiddingRulesStrategy.RecoveryPrice)
                    overpricetxt = MIntervalRules.RestorePrice.ToString();
                ExLabelboBox.SetLabelText(ComboBox_OverMaxPrice, overpricetxt);

                // Compares WayVisibility with the control's own Visibility; in the default
                // Collapsed mode on a visible control this returns here and leaves the run-way box
                // unbound.
                if (WayVisibility != this.Visibility) return;//不显示
                ComboBox_RunWay.SelectedValuePath = "Id";
                ComboBox_RunWay.DisplayMemberPath = "Text";
                ComboBox_RunWay.ItemsSource = EditorDataSource.RunWaySource;
                // Rebuilds the run-way Tag from mBidRule, with OptHours deserialized into the
                // int[,] schedule grid, which is the reverse of what BuildRuns writes.
                CommonControlItem ritem = new CommonControlItem()
                {
                    Id = (int)mBidRule.Ways,
                    Value = new Pro.Bidding.Model.Common.MBidRunWayRange()
                    {
                        StartDate = mBidRule.StartDate,
                        EndDate = mBidRule.EndDate,
                        ScheduleInterval = mBidRule.ScheduleInterval,
                        ScheduleArry = Pro.Common.MyJson.Deserialize<int[,]>(mBidRule.OptHours),
                    },
                    Text = mBidRule.Ways.GetAttachBinderData()
                };
                // The TimeInterval way keeps its interval rules, not a day grid, so it gets the
                // MBidTimeIntervalSetItem shape that BuildRuns expects for that way.
                if (mBidRule.Ways == EBiddingWays.TimeInterval)
                    ritem.Value = new MBidTimeIntervalSetItem()
                    {
                        StartDate = mBidRule.StartDate,
                        EndDate = mBidRule.EndDate,
                        IntervalRules = mBidRule.TimeIntervalRules,
                        OutOfTimeInterval = mBidRule.OutOfTimeInterval,
                        ScheduleInterval = mBidRule.ScheduleInterval
                    };

                ComboBox_RunWay.Tag = ritem;
                ExLabelboBox.SetLabelText(ComboBox_RunWay, ritem.Text);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
            finally
            {
                IsLoadData = false;
            }
        }

        /// <summary>
        /// 检测最高限价合理性
        /// </summary>
        private void CheckOfMaxPrice(CommonControlItem citem = null)
        {
            try
            {
                // Called without an item on Enter or focus loss, so the box's selected type is
                // used; the price-type click passes the clicked item instead.
                if (citem == null)
                    citem = ComboBox_MaxPrice.SelectedItem as CommonControlItem;
                double price;
                // If the text does not parse, price stays 0 and fails both range checks below, so
                // MaxBid is not changed.
                if (double.TryParse(ComboBox_MaxPrice.GetPriceText(), out price))
                {
                    // The price type is stored as soon as the text is a positive number, before
                    // the range check, so a value that fails the range still changes MaxBidType.
                    if (price > 0)
                        if (citem != null) MIntervalRules.MaxBidType = (EFixedBidType)citem.Value;
                }
                // A fixed price must lie in 0.1 to 100 and a ratio in 0.01 to 999; outside that
                // range the box is reset to its type's index and marked as an error, and MaxBid
                // keeps its old value.
                if ((EFixedBidType)citem.Value == EFixedBidType.FBP)
                {
                    if (price < 0.1 || price > 100)
                    {
                        ComboBox_MaxPrice.SelectedIndex = 1;
                        ComboBox_MaxPrice.SetBidTypeText("固");
                        //--
                        if (ComboBox_MaxPrice.OldTextBlockText == "请选择地域(必填)")
                            ComboBox_MaxPrice.SetDefaultTextBlock(ComboBox_MaxPrice.OldTextBlockText);
                        else ComboBox_MaxPrice.SetDefaultTextBlock("最高限价(固定出价范围：0.1-100)");
                        RegionPriceShowDisplay(EDisplayType.MaxPrice, true);
                        return;
                    }
                }
                else
                {
                    if (price < 0.01 || price > 999)
                    {
                        ComboBox_MaxPrice.SelectedIndex = 0;
                        ComboBox_MaxPrice.SetBidTypeText("比");
                        //--
                        if (ComboBox_MaxPrice.OldTextBlockText == "请选择地域(必填)")
                            ComboBox_MaxPrice.SetDefaultTextBlock(ComboBox_MaxPrice.OldTextBlockText);
                        else ComboBox_MaxPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                        RegionPriceShowDisplay(EDisplayType.MaxPrice, true);
                        return;
                    }
                }
                //----------
                CommonControlItem othercitem = ComboBox_MinPrice.SelectionBoxItem as CommonControlItem;
                if ((EFixedBidType)citem.Value == (EFixedBidType)othercitem.Value)
                {
                    bool IsOtherPrice = false;
                    double otherprice;
                    // If the minimum text does not parse, the minimum box is marked as an error
                    // and the maximum is still saved.
                    if (double.TryParse(ComboBox_MinPrice.GetPriceText(), out otherprice))
                        IsOtherPrice = true;
                    //验证数值的情况下--------
                    else CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MinPrice, true);
                    //----
                    if (IsOtherPrice && price < otherprice)
                    {
                        // A maximum below the minimum is rejected, for example 1.2 against 1.5 of
                        // the same type marks the maximum box and keeps the old MaxBid; otherwise
                        // the mark is cleared and the price is saved.
                        CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MaxPrice, true);
                        return;
                    }
                    else CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MaxPrice, false);
                }
                else
                {
                    CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MaxPrice, false); //价格类型关闭错误
                }
                //---
                MIntervalRules.MaxBid = price;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("最高限价-输入", ex);
            }
        }
        /// <summary>
        /// 检测最低限价合理性
        /// </summary>
        private void CheckOfMinPrice(CommonControlItem citem = null)
        {
            try
            {
                // Mirrors CheckOfMaxPrice: same parsing, the same ranges per type, and the type
                // stored before the range check, but it writes MinBidType and MinBid.
                if (citem == null)
                    citem = ComboBox_MinPrice.SelectedItem as CommonControlItem;
                double price;
                if (double.TryParse(ComboBox_MinPrice.GetPriceText(), out price))
                {
                    if (price > 0)
                        if (citem != null) MIntervalRules.MinBidType = (EFixedBidType)citem.Value; //--set价格类型
                }
                if ((EFixedBidType)citem.Value == EFixedBidType.FBP)
                {
                    if (price < 0.1 || price > 100)
                    {
                        ComboBox_MinPrice.SelectedIndex = 1;
                        ComboBox_MinPrice.SetBidTypeText("固");
                        //--
                        if (ComboBox_MinPrice.OldTextBlockText == "请选择地域(必填)")
                            ComboBox_MinPrice.SetDefaultTextBlock(ComboBox_MinPrice.OldTextBlockText);
                        else ComboBox_MinPrice.SetDefaultTextBlock("最高限价(固定出价范围：0.1-100)");
                        RegionPriceShowDisplay(EDisplayType.MinPrice, true);
                        return;
                    }
                }
                else
                {
                    if (price < 0.01 || price > 999)
                    {
                        ComboBox_MinPrice.SelectedIndex = 0;
                        ComboBox_MinPrice.SetBidTypeText("比");
                        //--
                        if (ComboBox_MinPrice.OldTextBlockText == "请选择地域(必填)")
                            ComboBox_MinPrice.SetDefaultTextBlock(ComboBox_MinPrice.OldTextBlockText);
                        else ComboBox_MinPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                        RegionPriceShowDisplay(EDisplayType.MinPrice, true);
                        return;
                    }
                }
                //----------
                CommonControlItem othercitem = ComboBox_MaxPrice.SelectionBoxItem as CommonControlItem;
                if ((EFixedBidType)citem.Value == (EFixedBidType)othercitem.Value)
                {
                    bool IsOtherPrice = false;
                    double otherprice;
                    if (double.TryParse(ComboBox_MaxPrice.GetPriceText(), out otherprice))
                        IsOtherPrice = true;
                    //验证数值的情况下--------
                    else CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MinPrice, true);
                    //----
                    if (IsOtherPrice && price > otherprice)
                    {
                        RegionPriceShowDisplay(EDisplayType.MinPrice, true);
                        return;
                    }
                    else RegionPriceShowDisplay(EDisplayType.MinPrice, false);
                }
                else
                {
                    CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MaxPrice, false); //价格类型关闭错误
                }
                //---
                MIntervalRules.MinBid = price;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("最低限价-输入", ex);
            }
        }
        /// <summary>
        /// Copies the run way held in the run-way box's Tag into CurrRules; the schedule fields
        /// reach only mBidRule.
        /// </summary>
        private void BuildRuns()
        {
            try
            {
                CommonControlItem item = null;
                // The Tag is read on the main form's thread through InvokeHelper.
                InvokeHelper.Invoke(SetMainManager.MainForm, () => {
                    item = ComboBox_RunWay.Tag as CommonControlItem;
                }, "", 0);
                // Nothing chosen raises an exception, which the catch below logs, so no schedule
                // field is changed.
                if (item == null)
                    throw new Exception("投放时间未选择");
                // Each CurrRules access first copies MIntervalRules' shared fields into mBidRule,
                // but none of the schedule fields written below, so they are not overwritten.
                CurrRules.Ways = (EBiddingWays)item.Id;
                // The item's Value has to match the way: an MBidTimeIntervalSetItem for
                // TimeInterval, an MBidRunWayRange for every other way; a Value of the wrong type
                // leaves the schedule fields unchanged.
                if (CurrRules.Ways == EBiddingWays.TimeInterval)
                {
                    MBidTimeIntervalSetItem mitem = item.Value as MBidTimeIntervalSetItem;
                    if (mitem != null)
                    {
                        CurrRules.ScheduleInterval = mitem.ScheduleInterval;
                        CurrRules.StartDate = mitem.StartDate;
                        CurrRules.EndDate = mitem.EndDate;
                        CurrRules.OutOfTimeInterval = mitem.OutOfTimeInterval;
                        CurrRules.TimeIntervalRules = mitem.IntervalRules;
                    }
                }
                else
                {
                    MBidRunWayRange mr = item.Value as MBidRunWayRange;
                    if (mr != null)
                    {
                        CurrRules.ScheduleInterval = mr.ScheduleInterval;
                        CurrRules.StartDate = mr.StartDate;
                        CurrRules.EndDate = mr.EndDate;
                        // The day grid is stored as JSON in OptHours, which DataSourceBand
                        // deserializes back into int[,].
                        CurrRules.OptHours = Pro.Common.MyJson.SerializeObject(mr.ScheduleArry);
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("投放日程设置错误！", ex);
            }
        }

        /// <summary>
        /// Shows or clears the error mark on the rank, maximum or minimum box, on the main form's
        /// thread.
        /// </summary>
        private void RegionPriceShowDisplay(EDisplayType dispType, bool _iserror)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, () => {
                if (dispType == EDisplayType.RankTarget)
                {
                    ExLabelboBox.SetIsError(ComboBox_TargetRank, _iserror);
                    // Every branch sets this flag to true, whether the mark is shown or cleared.
                    this.mVerifyingByPrice = true;
                }
                else if (dispType == EDisplayType.MaxPrice)
                {
                    ExLabelboBox.SetIsError(ComboBox_MaxPrice, _iserror);
                    this.mVerifyingByPrice = true;
                }
                else if(dispType==EDisplayType.MinPrice)
                {
                    ExLabelboBox.SetIsError(ComboBox_MinPrice, _iserror);
                    this.mVerifyingByPrice = true;
                }
            }, "", 0);
        }

        /// <summary>
        /// 数据重置
        /// </summary>
        public void SetDefault()
        {
            // Resets the model first, so the controls below show the default values.
            MIntervalRules.SetDefault();
            //--后期根据显示页面重置
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, () =>
            {
                // IsLoadData is not set here, so the Speed and Priority selection changes below
                // run their handlers and write the same values back into the rule.
                ComboBox_MaxPrice.SelectedIndex = 0;
                ComboBox_MaxPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                //
                ComboBox_Region.SelectedIndex = -1; //地域
                // The region is reset to the excluded state with Id 0 and that state's attached
                // text.
                CommonControlItem regionitem = new CommonControlItem() { Id = 0, Text = ERegionType.ExcludeRegion.GetAttachBinderData() };
                ComboBox_Region.Tag = regionitem;
                ExLabelboBox.SetLabelText(ComboBox_Region, regionitem.Text);
                //
                ComboBox_Speed.SelectedValue = (EEnableEstimate)MIntervalRules.IsEnableEstimate; //动态加速
                //
                ComboBox_Priority.SelectedValue = MIntervalRules.Priority; //账户优先级
                //
                ComboBox_TargetRank.SelectedIndex = -1; //目标排名
                ComboBox_TargetRank.Tag = null;
                ExLabelboBox.SetLabelText(ComboBox_TargetRank, string.Empty);
                ExLabelboBox.SetDefaultText(ComboBox_TargetRank, "请选择排名目标(必填)");
                //
                if (MIntervalRules.MaxBid > 0)
                {
                    ComboBox_MaxPrice.SetPriceText(MIntervalRules.MaxBid.ToString("0.00"));
                    ComboBox_MaxPrice.SetDefaultTextBlock(string.Empty);
                }
                else
                {
                    ComboBox_MaxPrice.SetPriceText(string.Empty);
                    ComboBox_MaxPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                }
                //
                ComboBox_MinPrice.SelectedIndex = 0;
                ComboBox_MinPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                if (MIntervalRules.MinBid > 0)
                {
                    ComboBox_MinPrice.SetPriceText(MIntervalRules.MinBid.ToString("0.00"));
                    ComboBox_MinPrice.SetDefaultTextBlock(string.Empty);
                }
                else
                {
                    ComboBox_MinPrice.SetPriceText(string.Empty);
                    ComboBox_MinPrice.SetDefaultTextBlock("请输入最高限价(必选)");
                }
                //--
                ComboBox_OverMaxPrice.SelectedValue = MIntervalRules.Strategy;
            }, "", 0);
            // Both price boxes are recorded as ratio type after the UI reset, matching index 0.
            ComboBox_MinPrice.ResetRecord(EFixedBidType.RPP);
            ComboBox_MaxPrice.ResetRecord(EFixedBidType.RPP);
        }
        //---
        public void ConvertToMBidRule()
        {
            // A null model is replaced by a default; that setter calls this method again, which
            // then copies with the new model before this call copies again.
            if (MIntervalRules == null)
            {
                MIntervalRules = new MBidTimeIntervalRules();
                MIntervalRules.SetDefault();
            }
            // Copies only the shared fields; schedule fields in mBidRule are left as they are.
            mBidRule.KeyWordID = MIntervalRules.KeywordID;
            mBidRule.Device = MIntervalRules.Device;
            mBidRule.Type = MIntervalRules.Type;
            mBidRule.AdRankBegin = MIntervalRules.AdRankBegin;
            mBidRule.AdRankEnd = MIntervalRules.AdRankEnd;
            mBidRule.RankType = MIntervalRules.RankType;
            mBidRule.MaxBid = MIntervalRules.MaxBid;
            mBidRule.MaxBidType = MIntervalRules.MaxBidType;
            mBidRule.MinBidType = MIntervalRules.MinBidType;
            mBidRule.IsEnableEstimate = MIntervalRules.IsEnableEstimate;
            mBidRule.RegionType = MIntervalRules.RegionType;
            mBidRule.Region = MIntervalRules.Region;
            mBidRule.MinBid = MIntervalRules.MinBid;
            mBidRule.Priority = MIntervalRules.Priority;
            mBidRule.Strategy = MIntervalRules.Strategy;
            mBidRule.RestorePrice = MIntervalRules.RestorePrice;
            mBidRule.CreateTime = MIntervalRules.CreateTime;
            mBidRule.UpdateTime = MIntervalRules.UpdateTime;
        }
        //--将每日设置转换成时间段设置
        public void ConvertToMBidTimeIntervalRule()
        {
            // A null keyword rule is replaced by a default before its fields are copied.
            if (mBidRule == null)
            {
                mBidRule = new MBidKeywordRules();
                mBidRule.SetDefault();
            }
            // The reverse of ConvertToMBidRule, over the same list of fields.
            MIntervalRules.KeywordID = mBidRule.KeyWordID;
            MIntervalRules.Device = mBidRule.Device;
            MIntervalRules.Type = mBidRule.Type;
            MIntervalRules.AdRankBegin = mBidRule.AdRankBegin;
            MIntervalRules.AdRankEnd = mBidRule.AdRankEnd;
            MIntervalRules.RankType = mBidRule.RankType;
            MIntervalRules.MaxBid = mBidRule.MaxBid;
            MIntervalRules.MaxBidType = mBidRule.MaxBidType;
            MIntervalRules.MinBidType = mBidRule.MinBidType;
            MIntervalRules.IsEnableEstimate = mBidRule.IsEnableEstimate;
            MIntervalRules.RegionType = mBidRule.RegionType;
            MIntervalRules.Region = mBidRule.Region;
            MIntervalRules.MinBid = mBidRule.MinBid;
            MIntervalRules.Priority = mBidRule.Priority;
            MIntervalRules.Strategy = mBidRule.Strategy;
            MIntervalRules.RestorePrice = mBidRule.RestorePrice;
            MIntervalRules.CreateTime = mBidRule.CreateTime;
            MIntervalRules.UpdateTime = mBidRule.UpdateTime;
        }
        #endregion

        #region 价格控件事件      
        /// <summary>
        /// 价格控件事件初始化绑定
        /// </summary>
        private void InitPriceControlEvents()
        {
            // Each pair validates a price box when the user presses Enter or leaves the box.
            this.ComboBox_MaxPrice.LostFocus += MaxPrice_OnLostFocus;
            this.ComboBox_MaxPrice.KeyDown += MaxPrice_OnKeyDown;
            this.ComboBox_MinPrice.LostFocus += MinPrice_OnLostFocus;
            this.ComboBox_MinPrice.KeyDown += MinPrice_OnKeyDown;
        }

        /// <summary>
        /// Any key clears the minimum box's error mark; only Return validates the text right away.
        /// </summary>
        void MinPrice_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsLoadData) return;
            // Runs before the Return check, so the error mark goes away as soon as the user types
            // again.
            CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MinPrice, false);
            if (e.Key == Key.Return)
                CheckOfMinPrice();
        }

        void MinPrice_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.IsLoadData) return;
            bool ToggleButtonChecked;
            // An open price toggle or focus on the minimum box means editing is still in progress,
            // so validation waits.
            bool.TryParse(ComboBox_MinPrice.ToggleButtonPrice.IsChecked.ToString(), out ToggleButtonChecked);
            if (ToggleButtonChecked || ComboBox_MinPrice.IsFocus) return;
            // Validates only once none of the popup, the box, its text field or this control holds
            // focus, so moving between parts of the price box does not trigger a check.
            if (!ComboBox_MinPrice.PopupPrice.IsFocused && !ComboBox_MinPrice.IsFocused && !ComboBox_MinPrice.TextBoxPrice.IsFocused && !this.IsFocused)
                CheckOfMinPrice();
        }

        /// <summary>
        /// Any key clears the maximum box's error mark; Return validates it at once.
        /// </summary>
        void MaxPrice_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsLoadData) return;
            CenterRuleEditHelper.RegionPriceShowDisplay(EDisplayType.MaxPrice, false);
            if (e.Key == Key.Return)
                CheckOfMaxPrice();
        }
        void MaxPrice_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.IsLoadData) return;
            bool ToggleButtonChecked;
            // IsChecked is a nullable bool; null gives an empty string, which does not parse, so a
            // null state counts as unchecked.
            bool.TryParse(ComboBox_MaxPrice.ToggleButtonPrice.IsChecked.ToString(), out ToggleButtonChecked);
            if (ToggleButtonChecked || ComboBox_MaxPrice.IsFocus) return;
            if (!ComboBox_MaxPrice.PopupPrice.IsFocused && !ComboBox_MaxPrice.IsFocused && !ComboBox_MaxPrice.TextBoxPrice.IsFocused && !this.IsFocused)
                CheckOfMaxPrice();
        }

        /// <summary>
        /// Switches a price box between ratio and fixed pricing; the clicked item's ItemType picks
        /// the maximum or the minimum box.
        /// </summary>
        void PriceType_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsLoadData)
                return;

            CommonControlItem citem = (sender as Border).Tag as CommonControlItem;
            FixedPriceComboBox combobox;

            // Any ItemType other than MaxPrice goes to the minimum box.
            if (citem.ItemType == ComboBoxItemType.MaxPrice)
                combobox = ComboBox_MaxPrice;
            else
                combobox = ComboBox_MinPrice;

            // Id 0 chooses ratio pricing; other Ids ask for a fixed amount through the BidMultiple
            // dialog.
            if (citem.Id == 0)
            {
                // Choosing ratio again while the box is already ratio does nothing, so the saved
                // texts are not overwritten.
                if (combobox.OldBidType == EFixedBidType.RPP)
                    return;

                //保存
                combobox.OldBidScale = combobox.TextBoxPrice.Text;
                //--强制比例出价
                combobox.OldBidType = EFixedBidType.RPP;
                // The text saved from the fixed mode goes to OldBidScale, and the ratio text kept
                // in OldBidSpecific is restored, unless the placeholder is the region prompt; it
                // is not validated until Enter or focus loss.
                combobox.SetBidTypeText("比");
                if (combobox.OldTextBlockText == "请选择地域(必填)")
                    combobox.SetDefaultTextBlock(combobox.OldTextBlockText);
                else
                {
                    combobox.SetPriceText(combobox.OldBidSpecific);
                    combobox.SetDefaultTextBlock("请输入最高限价(必选)");
                }
            }
            else
            {
                // The argument tells the dialog whether it sets the maximum price.
                BidMultiple window = new BidMultiple(citem.ItemType == ComboBoxItemType.MaxPrice);
                window.Owner = SetMainManager.MainForm;
                if (window.ShowDialog() == true)
                {
                    //--
                    string stableText = combobox.TextBoxPrice.Text;
                    // The current ratio text is kept in stableText first; the chosen amount is
                    // shown with two decimals, for example 3 becomes "3.00", and validated against
                    // the clicked fixed item.
                    combobox.SetPriceText(window.Multiple.ToString("0.00"));
                    if (citem.ItemType == ComboBoxItemType.MaxPrice)
                        CheckOfMaxPrice(citem);
                    else CheckOfMinPrice(citem);
                    //--
                    if (combobox.OldBidType != EFixedBidType.FBP)
                    {
                        //--保存
                        combobox.OldBidType = EFixedBidType.FBP;
                        // Only when leaving ratio mode is the old ratio text saved, so a later
                        // switch back to ratio can restore it.
                        combobox.OldBidSpecific = stableText;
                        //--固定出价
                        combobox.SetDefaultTextBlock("请选择最高限价(固定出价范围：0.1-100)");
                        combobox.SetBidTypeText("固");
                    }
                }
                else
                {
                    // On cancel the mouse-up is marked as handled, so it does not travel further
                    // up the element tree.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Finds the FixedPriceComboBox that owns the toggle button by going to the toggle's parent
        /// Grid and then to its templated parent, and passes it the three template parts.
        /// </summary>
        private void ToggleButton_OnApplyTemplated(object sender, TextBox arg1, TextBlock arg2, TextBlock arg3)
        {
            // Any step that does not fit (a sender of another type, a parent that is not a Grid, a
            // missing templated parent) gives null and the call is skipped.
            FixedPriceComboBox comboBox = (sender as FixedPriceToggleButton)?.Parent is Grid grid ? grid.TemplatedParent as FixedPriceComboBox : null;

            if (comboBox == null)
                return;
            comboBox.ToggleButton_OnApplyTemplated(arg1, arg2, arg3);
        }
        #endregion
    }
}
