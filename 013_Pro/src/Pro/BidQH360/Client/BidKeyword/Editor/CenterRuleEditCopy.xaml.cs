/*
 * A WPF editor panel for one keyword bidding rule. It binds combo boxes for device, region, speed,
 * priority, target rank, max/min price, over-limit strategy and run way to a working
 * MBidTimeIntervalRules copy. Control handlers write the user's choices back into that copy. The
 * CurrRules property copies those fields into an MBidKeywordRules object on every read. Loading is
 * wrapped in an IsLoadData guard, so the SelectionChanged events that programmatic selection
 * raises do not write back into the model. Run-way and schedule settings are written straight onto
 * the MBidKeywordRules object rather than into the working copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Pro.BidQH360.Common;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.BidEnum;
using Pro.BidQH360.Client.Controls.FixedPriceComboBox;
using Pro.BidQH360.Client.ExControls.AttachedProperty;
using Pro.Common;
using System.Windows.Input;
using Pro.Bidding.Model.Common;
using Pro.BidQH360.BidManager.Model;
using System.Windows.Media.Animation;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// CenterRuleEditCopy.xaml 的交互逻辑
    /// </summary>
    public partial class CenterRuleEditCopy : UserControl
    {
        #region 成员

        private bool _isinvokeTimeout = false;

        private Bidding.SQLite.DBKey DbKey;


        /// <summary>
        /// True only while InitializeEditorBind fills the controls. Every user-change handler
        /// returns early while it is set, so restoring saved values does not overwrite the model
        /// from half-loaded controls.
        /// </summary>
        public bool IsLoadData
        {
            get;
            set;
        } = false;

        /// <summary>
        /// Supplies the item lists (device, region, speed, priority, target rank, prices, strategy,
        /// run way) that InitializeEditorBind assigns as each combo box's ItemsSource.
        /// </summary>
        public CommonDataSource EditorDataSource { get; private set; } = new CommonDataSource();

        /// <summary>
        /// Keyword ids handed to the region and time-interval dialogs. They come from the
        /// constructor argument, or from the DataContext rules on Loaded in the parameterless path.
        /// </summary>
        public List<long> SelectKeywordUuids { get; private set; } = new List<long>();

        /// <summary>
        /// Reading runs ConvertToMBidRule first, so the returned object always reflects the latest
        /// edits in MIntervalRules. Writing stores the object and pushes its shared fields into
        /// MIntervalRules. Way and schedule fields live only on this object and are not copied
        /// either way.
        /// </summary>
        public MBidKeywordRules CurrRules
        {
            get
            {
                ConvertToMBidRule();
                return _currrules;
            }
            set
            {
                _currrules = value;
                ConvertToMBidTimeIntervalRule();
            }
        }

        private MBidKeywordRules _currrules = new MBidKeywordRules();

        /// <summary>
        /// The working copy that the handlers edit. Setting it copies its fields into _currrules at
        /// once, so CurrRules stays in step with it.
        /// </summary>
        public MBidTimeIntervalRules MIntervalRules
        {
            get
            {
                return _MBidTimeIntervalRules;
            }
            set
            {
                _MBidTimeIntervalRules = value;
                ConvertToMBidRule();
            }
        }

        private MBidTimeIntervalRules _MBidTimeIntervalRules = new MBidTimeIntervalRules();

        #endregion


        #region 依赖属性

        /// <summary>
        /// Registered with RegisterAttached but read and written here as an ordinary instance
        /// property. It defaults to Collapsed; only the three-argument constructor sets it to
        /// Visible. Its value decides where the rules come from on Loaded and whether the run-way
        /// box is bound.
        /// </summary>
        public static readonly DependencyProperty WayVisibilityProperty
            = DependencyProperty.RegisterAttached("WayVisibility", typeof(Visibility), typeof(CenterRuleEditCopy), new PropertyMetadata(Visibility.Collapsed));

        public Visibility WayVisibility
        {
            get { return (Visibility)GetValue(WayVisibilityProperty); }
            set { SetValue(WayVisibilityProperty, value); }
        }

        #endregion

        #region 初始化

        /// <summary>
        /// Used when the panel is created from markup. The rules then arrive later through
        /// DataContext and are picked up in CenterRuleEdit_Loaded.
        /// </summary>
        public CenterRuleEditCopy()
        {
            InitializeComponent();
            this.Loaded += CenterRuleEdit_Loaded;

            this.ComboBox_Device.SelectionChanged += ComboBox_Device_SelectionChanged;
            this.ComboBox_Speed.SelectionChanged += ComboBox_Speed_SelectionChanged;
            this.ComboBox_Priority.SelectionChanged += ComboBox_Priority_SelectionChanged;
        }

        /// <summary>
        /// WayVisibility is set before InitializeComponent, so the value is already in place when
        /// the markup is built. CurrRules is assigned here, which fills MIntervalRules through its
        /// setter before Loaded runs the binding.
        /// </summary>
        public CenterRuleEditCopy(Bidding.SQLite.DBKey dbkey, MBidKeywordRules rules, List<long> keywordids)
        {
            WayVisibility = Visibility.Visible;
            InitializeComponent();
            this.Loaded += CenterRuleEdit_Loaded;

            this.ComboBox_Device.SelectionChanged += ComboBox_Device_SelectionChanged;
            this.ComboBox_Speed.SelectionChanged += ComboBox_Speed_SelectionChanged;
            this.ComboBox_Priority.SelectionChanged += ComboBox_Priority_SelectionChanged;

            CurrRules = rules;
            DbKey = dbkey;
            SelectKeywordUuids = keywordids;
        }

        /// <summary>
        /// Runs when WPF raises Loaded. In the markup path the DataContext must be an
        /// MBidTimeIntervalRules; otherwise MIntervalRules becomes null and reading SelKwIds
        /// throws. Binding happens only after the rules source is settled.
        /// </summary>
        private void CenterRuleEdit_Loaded(object sender, RoutedEventArgs e)
        {
            if (WayVisibility != Visibility.Visible)
            {
                // Going through the property setter also refreshes _currrules from the new rules.
                MIntervalRules = this.DataContext as MBidTimeIntervalRules;
                SelectKeywordUuids = MIntervalRules.SelKwIds;
            }
            InitializeEditorBind();
        }

        #endregion


        #region 事件

        /// <summary>
        /// The device item's Id is the EDeviceType value, because SelectedValuePath is "Id".
        /// Unboxing it straight to the enum depends on that.
        /// </summary>
        private void ComboBox_Device_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
            if (this.ComboBox_Device.SelectedValue != null) MIntervalRules.Device = (EDeviceType)this.ComboBox_Device.SelectedValue;
        }

        /// <summary>
        /// The speed item's Id is unboxed as an int and stored in IsEnableEstimate.
        /// InitializeEditorBind selects it back through a cast to EEnableEstimate.
        /// </summary>
        private void ComboBox_Speed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
            if (this.ComboBox_Speed.SelectedValue != null) MIntervalRules.IsEnableEstimate = (int)this.ComboBox_Speed.SelectedValue;
        }

        /// <summary>
        /// Region items are Borders whose Tag is a CommonControlItem. Id 0 means the default (all)
        /// region and clears the stored region code to 0. Any other Id opens the region dialog. The
        /// model changes only if that dialog returns true.
        /// </summary>
        private void ComboBox_Region_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (IsLoadData) return;
                Border borderSender = sender as Border;
                var item = borderSender.Tag as CommonControlItem;
                if (item == null) return;

                // Sends a click-tracking event whose code depends on which region option was
                // clicked.
                if (item.Id == 0) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 3001000, "L_投放地域【全国》待优化】", ""); else if (item.Id == 1) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 3002000, "L_投放地域【指定投放地域》待优化】", "");

                this.ComboBox_Region.Tag = item;
                if (item.Id == 0)
                {
                    MIntervalRules.RegionType = ERegionType.Default;
                    MIntervalRules.Region = 0;

                    ExLabelboBox.SetLabelText(this.ComboBox_Region, ERegionType.Default.GetAttachBinderData());
                }
                else
                {
                    CommonControlItem mitem = this.ComboBox_Region.Tag as CommonControlItem;
                    int id = Convert.ToInt32(mitem.Id);
                    // The dialog receives SetMainManager.CurrentDBKey, not the DbKey passed to the
                    // constructor, together with the selected keyword ids.
                    BidSelectRegion wind = new BidSelectRegion(SetMainManager.CurrentDBKey, SelectKeywordUuids, id);
                    wind.Owner = System.Windows.Application.Current.MainWindow;
                    var result = wind.ShowDialog();
                    if (result.Value)
                    {
                        var rgitem = wind.SelectedItem as Bidding.Model.Manager.MBidRegionItemView;
                        // When the dialog's text is still the placeholder, the display text is
                        // looked up from the region code, so the label never shows the placeholder
                        // after a choice.
                        if (rgitem.RegionText == "请选择")
                        {
                            rgitem.RegionText = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionText(rgitem.RegionCode);
                        }

                        ExLabelboBox.SetLabelText(this.ComboBox_Region, rgitem.RegionText);
                        MIntervalRules.RegionType = ERegionType.SpecificArea;
                        MIntervalRules.Region = rgitem.RegionCode;
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("地域", ex);
            }
        }

        /// <summary>
        /// The error mark on the target-rank box is cleared before the IsLoadData check, so it is
        /// cleared even during loading. Id 300 opens the custom-rank dialog. Other ids are turned
        /// into type, begin and end directly.
        /// </summary>
        private void ComboBox_TargetRank_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                BidBaseTipsWindow(EDisplayType.KeywordRanking, false);

                if (IsLoadData) return;
                Border borderSender = sender as Border;
                var item = borderSender.Tag as CommonControlItem;
                if (item == null) return;
                if (item.Id != 300)
                {
                    EBiddingRulesType type;
                    int begin;
                    int end;
                    // GetTargetRankValue turns the item into a rule type and a rank range. The
                    // model and Tag change only when it returns true, but the label text is set in
                    // either case.
                    if (CommonDataSource.GetTargetRankValue(item, out type, out begin, out end))
                    {
                        this.ComboBox_TargetRank.Tag = item as CommonControlItem;
                        MIntervalRules.Type = type;
                        MIntervalRules.AdRankBegin = begin;
                        MIntervalRules.AdRankEnd = end;
                    }
                    ExLabelboBox.SetLabelText(this.ComboBox_TargetRank, item.Text);
                    return;
                }

                var mitem = this.ComboBox_TargetRank.Tag as CommonControlItem;
                // The dialog gets the current Tag item, so it can open showing the existing custom
                // choice.
                BidSelectRank window = new BidSelectRank(mitem);
                window.Owner = System.Windows.Application.Current.MainWindow;
                var result = window.ShowDialog();
                if (result.Value)
                {
                    EBiddingRulesType type;
                    int begin;
                    int end;
                    if (CommonDataSource.GetTargetRankValue(window.SelectedItem, out type, out begin, out end))
                    {
                        this.ComboBox_TargetRank.Tag = window.SelectedItem as CommonControlItem;
                        MIntervalRules.Type = type;
                        MIntervalRules.AdRankBegin = begin;
                        MIntervalRules.AdRankEnd = end;
                    }
                    ExLabelboBox.SetLabelText(this.ComboBox_TargetRank, window.SelectedItem.Text);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("设置目标排名", ex);
            }
        }

        /// <summary>
        /// The priority item's Id is unboxed as EPriority, in the same way as device.
        /// </summary>
        private void ComboBox_Priority_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoadData) return;
            if (this.ComboBox_Priority.SelectedValue != null) MIntervalRules.Priority = (EPriority)this.ComboBox_Priority.SelectedValue;
        }

        /// <summary>
        /// The item's Id is cast directly to EBiddingRulesStrategy, and its Value becomes
        /// RestorePrice. Id 3 alone opens a dialog to pick the price to restore. The label then
        /// shows that price instead of the option text.
        /// </summary>
        private void ComboBox_OverMaxPrice_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsLoadData) return;
            Border senderBorder = sender as Border;
            CommonControlItem select = senderBorder.Tag as CommonControlItem;
            // Sends a click-tracking event whose code depends on which strategy option was
            // clicked.
            if (select.Id == 0) { TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 6001000, "L_出价超限【不替换(按最高出价竞价)】", ""); } else if (select.Id == 2) { TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 6002000, "L_出价超限【替换为下一档出价】", ""); } else if (select.Id == 1) { TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 6003000, "L_出价超限【拦截出价】", ""); } else if (select.Id == 3) { TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 6004000, "L_出价超限【恢复指定出价】", ""); }

            if (select.Id == 3)
            {
                CommonControlItem sourceItem = null;
                sourceItem = ComboBox_OverMaxPrice.Tag as CommonControlItem;
                var window = new BidSelectRestorePrice(sourceItem, ComboBox_OverMaxPrice.SelectedIndex);
                window.Owner = System.Windows.Application.Current.MainWindow;
                var result = window.ShowDialog();
                if (result.Value)
                {
                    // The dialog's chosen item replaces the clicked one. Its Id and Value then
                    // supply both the strategy and the restore price.
                    select = window.SelectedItem.mselectedItem;
                    if (select != null)
                    {
                        ExLabelboBox.SetLabelText(this.ComboBox_OverMaxPrice, select.Value.ToString());
                        MIntervalRules.Strategy = (EBiddingRulesStrategy)select.Id;
                        MIntervalRules.RestorePrice = select.Value.ToDouble();
                    }
                }
            }
            else
            {
                ExLabelboBox.SetLabelText(this.ComboBox_OverMaxPrice, select.Text);
                if (select != null)
                {
                    MIntervalRules.Strategy = (EBiddingRulesStrategy)select.Id;
                    MIntervalRules.RestorePrice = select.Value.ToDouble();
                }
            }
        }

        /// <summary>
        /// Ids 0 and 10 are applied at once. Ids 20, 30 and 40 each open their own scheduling
        /// dialog, and the model changes only on OK. In each case the chosen item goes into the Tag
        /// first, because EditorWaysBind reads the run-way settings back from the Tag.
        /// </summary>
        private void ComboBox_RunWay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (IsLoadData) return;
                Border borderSender = sender as Border;
                var item = borderSender.Tag as CommonControlItem;
                if (item == null) return;

                // Sends a click-tracking event whose code depends on which run-way option was
                // clicked.
                if (item.Id == 0) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 4001000, "L_时段投放【全天投放】", ""); else if (item.Id == 10) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 4002000, "L_时段投放【分时段投放】", ""); else if (item.Id == 20) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 4003000, "L_时段投放【循环投放】", ""); else if (item.Id == 30) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 4004000, "L_时段投放【预算时段投放】", ""); else if (item.Id == 40) TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Band01110002, 4005000, "L_时段投放【综合投放】", "");

                if (item.Id == 0 || item.Id == 10)
                {
                    this.ComboBox_RunWay.Tag = item;

                    EditorWaysBind();

                    ExLabelboBox.SetLabelText(this.ComboBox_RunWay, item.Text);
                }
                else if (item.Id == 20)
                {

                    // The dialog gets the current Tag item, so an earlier one-time range can be
                    // shown for editing.
                    CommonControlItem sourceItem = null;
                    sourceItem = ComboBox_RunWay.Tag as CommonControlItem;
                    BidSelectOnceTime windows = new BidSelectOnceTime(sourceItem);
                    windows.Owner = System.Windows.Application.Current.MainWindow;
                    var result = windows.ShowDialog();
                    if (result.Value)
                    {
                        this.ComboBox_RunWay.Tag = windows.SelectedItem;
                        EditorWaysBind();
                        ExLabelboBox.SetLabelText(this.ComboBox_RunWay, windows.SelectedItem.Text);
                    }
                }
                else if (item.Id == 30)
                {
                    var mitem = this.ComboBox_RunWay.Tag as CommonControlItem;
                    var window = new BidSelectLoopSchedule(mitem);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    var result = window.ShowDialog();
                    if (result.Value)
                    {
                        this.ComboBox_RunWay.Tag = window.SelectedItem;
                        EditorWaysBind();
                        ExLabelboBox.SetLabelText(this.ComboBox_RunWay, window.SelectedItem.Text);
                    }
                }
                else if (item.Id == 40)
                {
                    var mitem = this.ComboBox_RunWay.Tag as CommonControlItem;
                    // Id 40 is the comprehensive way. Its dialog returns an
                    // MBidTimeIntervalSetItem, which EditorWaysBind handles in a separate branch.
                    var window = new BidTimeIntervalSet(SetMainManager.CurrentDBKey, mitem, SelectKeywordUuids, true);
                    window.Owner = System.Windows.Application.Current.MainWindow;
                    var result = window.ShowDialog();
                    if (result.Value)
                    {
                        this.ComboBox_RunWay.Tag = window.SelectedItem;
                        EditorWaysBind();
                        ExLabelboBox.SetLabelText(this.ComboBox_RunWay, window.SelectedItem.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("投放时段", ex);
            }
        }

        /// <summary>
        /// Any key press clears the max-price error mark. Only Return commits and validates the
        /// typed value.
        /// </summary>
        private void ComboBox_MaxPrice_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (IsLoadData) return;
            CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MaxPrice, false);
            if (e.Key == System.Windows.Input.Key.Return) ComboBoxMaxPriceTextChanged(); 
        }

        /// <summary>
        /// The popup toggle's nullable IsChecked is turned into a bool through its string form. A
        /// null value fails to parse and counts as closed. Nothing is committed while the popup is
        /// open or focus is still inside the price box or this panel.
        /// </summary>
        private void ComboBox_MaxPrice_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (IsLoadData) return;
            bool ispoptupisopen;
            bool.TryParse(ComboBox_MaxPrice.ToggleButtonPrice.IsChecked.ToString(), out ispoptupisopen);
            if ((ispoptupisopen || ComboBox_MaxPrice.IsFocus)) return;
            if (!this.ComboBox_MaxPrice.PopupPrice.IsFocused
                && !this.ComboBox_MaxPrice.IsFocused
                && !this.ComboBox_MaxPrice.TextBoxPrice.IsFocused
                && !this.IsFocused) ComboBoxMaxPriceTextChanged(); 
        }

        /// <summary>
        /// Same as the max-price key handler, for the minimum box.
        /// </summary>
        private void ComboBox_MinPrice_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (IsLoadData) return;
            CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MinPrice, false);
            if (e.Key == System.Windows.Input.Key.Return) ComboBoxMinPriceTextChanged(); 
        }

        /// <summary>
        /// Mirrors the max-price focus check for the minimum box.
        /// </summary>
        private void ComboBox_MinPrice_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (IsLoadData) return;
            bool ispoptupisopen;
            bool.TryParse(ComboBox_MinPrice.ToggleButtonPrice.IsChecked.ToString(), out ispoptupisopen);
            // This checks the minimum box's IsFocus before committing the minimum.
            if (ispoptupisopen || ComboBox_MinPrice.IsFocus) return;
            if (!this.ComboBox_MinPrice.PopupPrice.IsFocused
                && !this.ComboBox_MinPrice.IsFocused
                && !this.ComboBox_MinPrice.TextBoxPrice.IsFocused
                && !this.IsFocused) ComboBoxMinPriceTextChanged(); 
        }

        /// <summary>
        /// Switches a price box between the Stable (plain price) and Fixed (multiple) bid types.
        /// The Border's Tag says which box and which type. Each box remembers the other type's text
        /// in OldBidScale or OldBidSpecific, so switching back restores what the user typed before.
        /// </summary>
        private void Border_IdLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (IsLoadData) return;
            var item = ((Border)sender).Tag as CommonControlItem;
            FixedPriceComboBox panel = null;
            if (item.ItemType == ComboBoxItemType.Max) panel = ComboBox_MaxPrice; else panel = ComboBox_MinPrice;
            if (item.Id == 0)
            {
                // Choosing Stable when the box is already Stable changes nothing. Otherwise the
                // current multiple text is saved before the stored price is restored.
                if (panel.OldBidType == EFixedBidType.Stable) return;
                panel.OldBidScale = panel.TextBoxPrice.Text;
                panel.OldBidType = EFixedBidType.Stable;
                panel.SetBidTypeText(EFixedBidType.Stable.GetAttachBinderData());
                // If the remembered hint is the default one it is shown again. Otherwise the old
                // specific price comes back with the "no price set" hint.
                if (panel.OldTextBlockText == Bidding.MessageTipsManager.TipsDefaultTimeFieldText)
                    panel.SetDefaultTextBlock(panel.OldTextBlockText);
                else
                {
                    panel.SetPriceText(panel.OldBidSpecific);
                    panel.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                }
            }
            else
            {
                BidMultiple window = new BidMultiple((item.ItemType == ComboBoxItemType.Max));
                window.Owner = SetMainManager.MainForm;
                if (window.ShowDialog() == true)
                {
                    // The stable text is captured before the multiple overwrites the box, so a
                    // later switch back to Stable can restore it.
                    string stableText = panel.TextBoxPrice.Text;
                    panel.SetPriceText(window.Multiple.ToString(MathExtensions.OperateNumberType));
                    // The clicked item is passed in explicitly, because the box's SelectedItem may
                    // still be the old type. Validation therefore uses Fixed ranges.
                    if (item.ItemType == ComboBoxItemType.Max) ComboBoxMaxPriceTextChanged(item); else ComboBoxMinPriceTextChanged(item);
                    if (panel.OldBidType != EFixedBidType.Fixed)
                    {
                        panel.OldBidType = EFixedBidType.Fixed;
                        panel.OldBidSpecific = stableText;
                        panel.SetDefaultTextBlock(Bidding.MessageTipsManager.TipsTimeFieldSpecificMultipleText);
                        panel.SetBidTypeText(EFixedBidType.Fixed.GetAttachBinderData());
                    }
                }
                else
                {
                    // On cancel the click is marked handled, so it does not reach the box's own
                    // handling.
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Attaches the focus and key handlers of the two price boxes. It is called from
        /// InitializeEditorBind on each Loaded.
        /// </summary>
        private void InitializeFindControl()
        {
            this.ComboBox_MaxPrice.LostFocus += ComboBox_MaxPrice_OnLostFocus;
            this.ComboBox_MaxPrice.KeyDown += ComboBox_MaxPrice_OnKeyDown;
            this.ComboBox_MinPrice.LostFocus += ComboBox_MinPrice_OnLostFocus;
            this.ComboBox_MinPrice.KeyDown += ComboBox_MinPrice_OnKeyDown;
        }


        /// <summary>
        /// 编辑前的绑定
        /// </summary>
        private void InitializeEditorBind()
        {
            // Fills every control from MIntervalRules in a fixed order. IsLoadData is true for the
            // whole fill and is reset in finally, even when an exception is logged or the early
            // return below is taken.
            try
            {
                InitializeFindControl();
                IsLoadData = true;

                this.ComboBox_MaxPrice.SelectedValuePath = "Id";
                this.ComboBox_MaxPrice.DisplayMemberPath = "Text";
                this.ComboBox_MaxPrice.ItemsSource = EditorDataSource.MaxPriceSource;
                // A positive max bid selects index 1 for Fixed and 0 for Stable, shows the price,
                // and resets the box's remembered type. Zero or less shows an empty box with the
                // "no price set" hint.
                if (this.MIntervalRules.MaxBid > 0)
                {
                    if (this.MIntervalRules.MaxBidType == EFixedBidType.Fixed)
                    {
                        this.ComboBox_MaxPrice.SelectedIndex = 1;
                        this.ComboBox_MaxPrice.SetBidTypeText(EFixedBidType.Fixed.GetAttachBinderData());
                        this.ComboBox_MaxPrice.ResetRecord(EFixedBidType.Fixed);
                    }
                    else
                    {
                        this.ComboBox_MaxPrice.SelectedIndex = 0;
                        this.ComboBox_MaxPrice.SetBidTypeText(EFixedBidType.Stable.GetAttachBinderData());
                        this.ComboBox_MaxPrice.ResetRecord(EFixedBidType.Stable);
                    }
                    this.ComboBox_MaxPrice.SetPriceText(this.MIntervalRules.MaxBid.ToString(MathExtensions.OperateNumberType));
                    this.ComboBox_MaxPrice.SetDefaultTextBlock("");
                }
                else
                {
                    this.ComboBox_MaxPrice.SelectedIndex = 0;

                    this.ComboBox_MaxPrice.SetPriceText("");
                    this.ComboBox_MaxPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                }

                this.ComboBox_Device.SelectedValuePath = "Id";
                this.ComboBox_Device.DisplayMemberPath = "Text";
                this.ComboBox_Device.ItemsSource = EditorDataSource.DeviceSource;
                // A device value of -1 means none chosen yet. The combo box is left unselected and
                // shows a placeholder.
                if ((int)this.MIntervalRules.Device == -1)
                {
                    this.ComboBox_Device.SelectedIndex = -1;
                    ExComboBox.SetDefaultText(this.ComboBox_Device, "请选择");
                }
                else this.ComboBox_Device.SelectedValue = this.MIntervalRules.Device;

                this.ComboBox_Region.SelectedValuePath = "Id";
                this.ComboBox_Region.DisplayMemberPath = "Text";
                this.ComboBox_Region.ItemsSource = EditorDataSource.RegionSource;
                // The region label is rebuilt from the stored code. Code 0 shows the
                // default-region text; any other code is turned into text by the region lookup.
                CommonControlItem item = new CommonControlItem() { Id = this.MIntervalRules.Region };
                if (this.MIntervalRules.Region == 0) item.Text = ERegionType.Default.GetAttachBinderData(); else item.Text = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionText(this.MIntervalRules.Region);
                this.ComboBox_Region.Tag = item;
                ExLabelboBox.SetLabelText(this.ComboBox_Region, item.Text);

                this.ComboBox_Speed.SelectedValuePath = "Id";
                this.ComboBox_Speed.DisplayMemberPath = "Text";
                this.ComboBox_Speed.ItemsSource = EditorDataSource.SpeedSource;
                this.ComboBox_Speed.SelectedValue = (EEnableEstimate)this.MIntervalRules.IsEnableEstimate;

                this.ComboBox_BidModem.SelectedValuePath = "Id";
                this.ComboBox_BidModem.DisplayMemberPath = "Text";
                this.ComboBox_BidModem.ItemsSource = EditorDataSource.BidModeSource;
                // The bid mode box is always set to Automatic and has no change handler here.
                this.ComboBox_BidModem.SelectedValue = ERankTypeState.Automatic;

                this.ComboBox_Priority.SelectedValuePath = "Id";
                this.ComboBox_Priority.DisplayMemberPath = "Text";
                this.ComboBox_Priority.ItemsSource = EditorDataSource.PrioritySource;
                this.ComboBox_Priority.SelectedValue = this.MIntervalRules.Priority;

                this.ComboBox_TargetRank.SelectedValuePath = "Id";
                this.ComboBox_TargetRank.DisplayMemberPath = "Text";
                this.ComboBox_TargetRank.ItemsSource = EditorDataSource.TargetRankSource;

                // The stored type and rank range are mapped back to a list item. A null item or Id
                // -1 means no match, so the label is cleared and the placeholder shown.
                var ite = CommonDataSource.GetTargetRankItem(this.MIntervalRules.Type, this.MIntervalRules.AdRankBegin, this.MIntervalRules.AdRankEnd);
                if (ite == null || ite.Id == -1)
                {
                    this.ComboBox_TargetRank.Tag = null;
                    ExLabelboBox.SetDefaultText(this.ComboBox_TargetRank, "请选择");
                    ExLabelboBox.SetLabelText(this.ComboBox_TargetRank, string.Empty);
                }
                else
                {
                    this.ComboBox_TargetRank.Tag = ite;
                    ExLabelboBox.SetLabelText(this.ComboBox_TargetRank, ite.Text);
                }

                this.ComboBox_MinPrice.SelectedValuePath = "Id";
                this.ComboBox_MinPrice.DisplayMemberPath = "Text";
                this.ComboBox_MinPrice.ItemsSource = EditorDataSource.MinPriceSource;
                if (this.MIntervalRules.MinBid > 0)
                {
                    if (this.MIntervalRules.MinBidType == EFixedBidType.Fixed)
                    {
                        this.ComboBox_MinPrice.SelectedIndex = 1;

                        this.ComboBox_MinPrice.SetBidTypeText(EFixedBidType.Fixed.GetAttachBinderData());
                        this.ComboBox_MinPrice.ResetRecord(EFixedBidType.Fixed);
                    }
                    else
                    {
                        this.ComboBox_MinPrice.SelectedIndex = 0;
                        this.ComboBox_MinPrice.SetBidTypeText(EFixedBidType.Stable.GetAttachBinderData());
                        this.ComboBox_MinPrice.ResetRecord(EFixedBidType.Stable);
                    }
                    this.ComboBox_MinPrice.SetPriceText(this.MIntervalRules.MinBid.ToString(MathExtensions.OperateNumberType));
                    this.ComboBox_MinPrice.SetDefaultTextBlock(string.Empty);
                }
                else
                {
                    this.ComboBox_MinPrice.SelectedIndex = 0;
                    this.ComboBox_MinPrice.SetPriceText("");
                    this.ComboBox_MinPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                }

                this.ComboBox_OverMaxPrice.SelectedValuePath = "Id";
                this.ComboBox_OverMaxPrice.DisplayMemberPath = "Text";
                this.ComboBox_OverMaxPrice.ItemsSource = EditorDataSource.RulesStrategySource;
                this.ComboBox_OverMaxPrice.SelectedValue = this.MIntervalRules.Strategy;

                string str = this.MIntervalRules.Strategy.GetAttachBinderData();
                // For the restore strategy the label shows the restore price rather than the
                // strategy name, matching what the OverMaxPrice handler displays.
                if (this.MIntervalRules.Strategy == EBiddingRulesStrategy.Restore) str = this.MIntervalRules.RestorePrice.ToString();
                ExLabelboBox.SetLabelText(this.ComboBox_OverMaxPrice, str);

                // The run-way box is bound only when WayVisibility equals the panel's own
                // Visibility. In the DataContext path WayVisibility stays Collapsed, so a visible
                // panel stops here and leaves the run way unbound.
                if (WayVisibility != this.Visibility) return;
                this.ComboBox_RunWay.SelectedValuePath = "Id";
                this.ComboBox_RunWay.DisplayMemberPath = "Text";
                this.ComboBox_RunWay.ItemsSource = EditorDataSource.RunWaySource;

                // Rebuilds the run-way Tag from _currrules, the reverse of EditorWaysBind.
                // OptHours is parsed from JSON into an int[,] schedule.
                var itemw = new CommonControlItem()
                {
                    Id = (long)_currrules.Ways,
                    Value = new MBidRunWayRange()
                    {
                        StartDate = _currrules.StartDate,
                        EndDate = _currrules.EndDate,
                        ScheduleInterval = _currrules.ScheduleInterval,
                        ScheduleArry = MyJson.Deserialize<int[,]>(_currrules.OptHours)
                    },
                    Text = _currrules.Ways.GetAttachBinderData(),
                };
                // The comprehensive way keeps its data in an MBidTimeIntervalSetItem instead of a
                // run-way range, so the default Value is replaced.
                if (_currrules.Ways == EBiddingWays.Comprehensive) itemw.Value = new MBidTimeIntervalSetItem()
                {
                    StartDate = _currrules.StartDate,
                    EndDate = _currrules.EndDate,
                    IntervalRules = _currrules.TimeIntervalRules,
                    OutOfTimeInterval = _currrules.OutOfTimeInterval,
                    ScheduleInterval = _currrules.ScheduleInterval
                };
                this.ComboBox_RunWay.Tag = itemw;
                ExLabelboBox.SetLabelText(this.ComboBox_RunWay, itemw.Text);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
            finally
            {
                IsLoadData = false;
            }


        }

        /// <summary>
        /// Commits the max price. Fixed (multiple) values must lie in 0.10 to 100 and Stable prices
        /// in 0.01 to 999. For example, a Fixed value of 150 fails and "abc" parses to 0 and fails;
        /// both mark the box and return without storing. If the min box has the same bid type, max
        /// must not be below min.
        /// </summary>
        private void ComboBoxMaxPriceTextChanged(CommonControlItem item = null)
        {
            try
            {
                // A null item means the call came from typing, so the currently selected item
                // decides the bid type.
                if (item == null) item = ComboBox_MaxPrice.SelectedItem as CommonControlItem;
                double hi;
                if (double.TryParse(ComboBox_MaxPrice.GetPriceText(), out hi))
                {
                    // MaxBidType is updated as soon as a positive number parses, before the range
                    // check. The type can therefore change even when the value is rejected below.
                    if (hi > 0) if (item != null) MIntervalRules.MaxBidType = (EFixedBidType)item.Value;
                }
                if ((EFixedBidType)item.Value == EFixedBidType.Fixed)
                {
                    if (hi < 0.10 || hi > 100)
                    {
                        // On a range failure the box is reset to its type's index and hint, and
                        // the red error mark is turned on.
                        this.ComboBox_MaxPrice.SelectedIndex = 1;
                        this.ComboBox_MaxPrice.SetBidTypeText(EFixedBidType.Fixed.GetAttachBinderData());
                        if (this.ComboBox_MaxPrice.OldTextBlockText == Bidding.MessageTipsManager.TipsDefaultTimeFieldText) this.ComboBox_MaxPrice.SetDefaultTextBlock(this.ComboBox_MaxPrice.OldTextBlockText); else this.ComboBox_MaxPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipsMaxTimeFieldSpecificPrice);
                        BidBaseTipsWindow(EDisplayType.MaxPrice, true);
                        return;
                    }
                }
                else
                {

                    if (hi < 0.01000 || hi > 999)
                    {
                        this.ComboBox_MaxPrice.SelectedIndex = 0;
                        this.ComboBox_MaxPrice.SetBidTypeText(EFixedBidType.Stable.GetAttachBinderData());
                        if (this.ComboBox_MaxPrice.OldTextBlockText == Bidding.MessageTipsManager.TipsDefaultTimeFieldText) this.ComboBox_MaxPrice.SetDefaultTextBlock(this.ComboBox_MaxPrice.OldTextBlockText); else this.ComboBox_MaxPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                        BidBaseTipsWindow(EDisplayType.MaxPrice, true);
                        return;
                    }
                }

                // The min box's displayed item gives its bid type. The cross check runs only when
                // both boxes use the same type. For example, max 2.00 and min 3.00, both Stable,
                // marks max as an error and stores nothing.
                var vitem = ComboBox_MinPrice.SelectionBoxItem as CommonControlItem;
                if ((EFixedBidType)item.Value == (EFixedBidType)vitem.Value)
                {
                    bool isCont = false;
                    double mincomvalue;
                    if (double.TryParse(ComboBox_MinPrice.GetPriceText(), out mincomvalue)) isCont = true; else CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MinPrice, true);
                    if (isCont && hi < mincomvalue)
                    {
                        CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MaxPrice, true);
                        return;
                    }
                    else CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MaxPrice, false);
                }
                else
                {
                    CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MaxPrice, false);
                }

                // MaxBid is written only after every check passes.
                MIntervalRules.MaxBid = hi;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("最高出价", ex);
            }
        }

        /// <summary>
        /// Mirror of ComboBoxMaxPriceTextChanged for the minimum, with the same ranges. Here the
        /// cross check fails when min is above a same-typed max.
        /// </summary>
        private void ComboBoxMinPriceTextChanged(CommonControlItem item = null)
        {
            try
            {
                if (item == null) item = ComboBox_MinPrice.SelectedItem as CommonControlItem;
                double hi;
                if (double.TryParse(ComboBox_MinPrice.GetPriceText(), out hi))
                {
                    // As with max, MinBidType changes on any positive parse, before validation.
                    if (hi > 0) if (item != null) MIntervalRules.MinBidType = (EFixedBidType)item.Value;
                }

                if ((EFixedBidType)item.Value == EFixedBidType.Fixed)
                {
                    if (hi < 0.10 || hi > 100)
                    {
                        this.ComboBox_MinPrice.SelectedIndex = 1;
                        this.ComboBox_MinPrice.SetBidTypeText(EFixedBidType.Fixed.GetAttachBinderData());
                        if (this.ComboBox_MinPrice.OldTextBlockText == Bidding.MessageTipsManager.TipsDefaultTimeFieldText) this.ComboBox_MinPrice.SetDefaultTextBlock(this.ComboBox_MinPrice.OldTextBlockText); else this.ComboBox_MinPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipsMaxTimeFieldSpecificPrice);
                        BidBaseTipsWindow(EDisplayType.MinPrice, true);
                        return;
                    }
                }
                else
                {
                    if (hi < 0.01000 || hi > 999)
                    {
                        this.ComboBox_MinPrice.SelectedIndex = 0;
                        this.ComboBox_MinPrice.SetBidTypeText(EFixedBidType.Stable.GetAttachBinderData());
                        if (this.ComboBox_MinPrice.OldTextBlockText == Bidding.MessageTipsManager.TipsDefaultTimeFieldText) this.ComboBox_MinPrice.SetDefaultTextBlock(this.ComboBox_MinPrice.OldTextBlockText); else this.ComboBox_MinPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                        BidBaseTipsWindow(EDisplayType.MinPrice, true);
                        return;
                    }
                }

                // The max box's displayed item gives its bid type for the same-type comparison.
                var vitem = ComboBox_MaxPrice.SelectionBoxItem as CommonControlItem;
                if ((EFixedBidType)item.Value == (EFixedBidType)vitem.Value)
                {
                    bool isCont = false;
                    double maxcomvalue;
                    if (double.TryParse(ComboBox_MaxPrice.GetPriceText(), out maxcomvalue)) isCont = true; else CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MinPrice, true);
                    if (isCont && hi > maxcomvalue)
                    {
                        BidBaseTipsWindow(EDisplayType.MinPrice, true);
                        return;
                    }
                    else BidBaseTipsWindow(EDisplayType.MinPrice, false);
                }
                else
                {
                    CenterRuleEditHelper.BidBaseTipsWindow(EDisplayType.MaxPrice, false);
                }

                // MinBid is written only after the range and cross checks pass.
                MIntervalRules.MinBid = hi;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("最低出价", ex);
            }
        }

        /// <summary>
        /// Copies the run-way choice stored in ComboBox_RunWay.Tag onto CurrRules. The Tag is read
        /// on the main form through InvokeHelper, so the method can also be called from another
        /// thread. A missing Tag throws, and the exception is logged.
        /// </summary>
        private void EditorWaysBind()
        {
            try
            {
                CommonControlItem mitem = null;
                InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
                {
                    mitem = this.ComboBox_RunWay.Tag as CommonControlItem;
                }), "", 0);
                if (mitem == null) throw new Exception("获取投放方式失败，请重新设定");
                // Every read of CurrRules first re-copies MIntervalRules into _currrules. Each
                // assignment below therefore lands on that same object.
                CurrRules.Ways = (EBiddingWays)mitem.Id;
                if (CurrRules.Ways == EBiddingWays.Comprehensive)
                {
                    // The comprehensive way takes dates, interval and per-period rules from an
                    // MBidTimeIntervalSetItem. If Value is of another type, only Ways changes.
                    var value = mitem.Value as MBidTimeIntervalSetItem;
                    if (value != null)
                    {
                        CurrRules.ScheduleInterval = value.ScheduleInterval;
                        CurrRules.StartDate = value.StartDate;
                        CurrRules.EndDate = value.EndDate;
                        CurrRules.OutOfTimeInterval = value.OutOfTimeInterval;
                        CurrRules.TimeIntervalRules = value.IntervalRules;
                    }
                }
                else
                {
                    // The other ways carry an MBidRunWayRange. Its hour grid is stored as JSON in
                    // OptHours, which InitializeEditorBind parses back.
                    var value = mitem.Value as Bidding.Model.Common.MBidRunWayRange;
                    if (value != null)
                    {
                        CurrRules.ScheduleInterval = value.ScheduleInterval;
                        CurrRules.StartDate = value.StartDate;
                        CurrRules.EndDate = value.EndDate;
                        CurrRules.OptHours = MyJson.SerializeObject(value.ScheduleArry);
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("时段绑定", ex);
            }
        }

        /// <summary>
        /// Sets or clears the red error state of the target-rank, max-price or min-price box,
        /// chosen by dispType. The work runs on the main form through InvokeHelper.
        /// </summary>
        private void BidBaseTipsWindow(EDisplayType dispType, bool _iserror)
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
            {
                if (dispType == EDisplayType.KeywordRanking)
                {
                    ExLabelboBox.SetIsError(this.ComboBox_TargetRank, _iserror);
                    _isinvokeTimeout = true;
                }

                if (dispType == EDisplayType.MaxPrice)
                {
                    ExLabelboBox.SetIsError(this.ComboBox_MaxPrice, _iserror);
                    _isinvokeTimeout = true;
                }
                if (dispType == EDisplayType.MinPrice)
                {
                    ExLabelboBox.SetIsError(this.ComboBox_MinPrice, _iserror);
                    _isinvokeTimeout = true;
                }
            }), "", 0);
        }
        #endregion

        #region 公开的方法

        /// <summary>
        /// Editor框为显示时可以调
        /// 重置
        /// </summary>
        public void SetDefault()
        {
            // The model is reset first, so the UI code below reads the defaults. The price boxes'
            // remembered type is reset to Stable after the UI update.
            MIntervalRules.SetDefault();
            InvokeHelper.InvokeOnCheck(SetMainManager.MainForm, new Action(() =>
              {
                  this.ComboBox_Device.SelectedValue = MIntervalRules.Device;
                  this.ComboBox_MaxPrice.SelectedIndex = 0;
                  this.ComboBox_MaxPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                  this.ComboBox_Region.SelectedIndex = -1;
                  CommonControlItem item = new CommonControlItem() { Id = 0, Text = ERegionType.Default.GetAttachBinderData() };
                  this.ComboBox_Region.Tag = item;
                  ExLabelboBox.SetLabelText(this.ComboBox_Region, item.Text);
                  this.ComboBox_Speed.SelectedValue = (EEnableEstimate)MIntervalRules.IsEnableEstimate;
                  this.ComboBox_Priority.SelectedValue = MIntervalRules.Priority;
                  this.ComboBox_TargetRank.SelectedIndex = -1;
                  this.ComboBox_TargetRank.Tag = null;
                  ExLabelboBox.SetLabelText(this.ComboBox_TargetRank, string.Empty);
                  ExLabelboBox.SetDefaultText(this.ComboBox_TargetRank, "请选择");

                  if (this.MIntervalRules.MaxBid > 0)
                  {
                      // Prices here are formatted with "0.00", while InitializeEditorBind uses
                      // MathExtensions.OperateNumberType.
                      this.ComboBox_MaxPrice.SetPriceText(this.MIntervalRules.MaxBid.ToString("0.00"));
                      this.ComboBox_MaxPrice.SetDefaultTextBlock("");
                  }
                  else
                  {
                      this.ComboBox_MaxPrice.SetPriceText("");
                      this.ComboBox_MaxPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                  }

                  this.ComboBox_MinPrice.SelectedIndex = 0;
                  this.ComboBox_MinPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);

                  if (this.MIntervalRules.MinBid > 0)
                  {
                      this.ComboBox_MinPrice.SetPriceText(this.MIntervalRules.MinBid.ToString("0.00"));
                      this.ComboBox_MinPrice.SetDefaultTextBlock("");
                  }
                  else
                  {
                      this.ComboBox_MinPrice.SetPriceText("");
                      this.ComboBox_MinPrice.SetDefaultTextBlock(Bidding.MessageTipsManager.TipNotSitePrice);
                  }
                  this.ComboBox_OverMaxPrice.SelectedValue = MIntervalRules.Strategy;
              }), "", 0);

            this.ComboBox_MinPrice.ResetRecord(EFixedBidType.Stable);
            this.ComboBox_MaxPrice.ResetRecord(EFixedBidType.Stable);
        }

        /// <summary>
        /// MIntervalRules转为rules
        /// </summary>
        public void ConvertToMBidRule()
        {
            // A null MIntervalRules is replaced with a default one through the property setter.
            // That setter calls this method once more, and then the copy below runs again on the
            // new object. Only the shared rule fields are copied; way and schedule fields on
            // _currrules keep their values.
            if (MIntervalRules == null) { MIntervalRules = new MBidTimeIntervalRules(); MIntervalRules.SetDefault(); }
            _currrules.KeyWordID = MIntervalRules.KeywordID;
            _currrules.Device = MIntervalRules.Device;
            _currrules.Type = MIntervalRules.Type;
            _currrules.AdRankBegin = MIntervalRules.AdRankBegin;
            _currrules.AdRankEnd = MIntervalRules.AdRankEnd;
            _currrules.RankType = MIntervalRules.RankType;
            _currrules.MaxBid = MIntervalRules.MaxBid;
            _currrules.MaxBidType = MIntervalRules.MaxBidType;
            _currrules.MinBidType = MIntervalRules.MinBidType;
            _currrules.IsEnableEstimate = MIntervalRules.IsEnableEstimate;
            _currrules.RegionType = MIntervalRules.RegionType;
            _currrules.Region = MIntervalRules.Region;
            _currrules.DefaultRegion = MIntervalRules.DefaultRegion;
            _currrules.MinBid = MIntervalRules.MinBid;
            _currrules.Priority = MIntervalRules.Priority;
            _currrules.Strategy = MIntervalRules.Strategy;
            _currrules.RestorePrice = MIntervalRules.RestorePrice;
            _currrules.CreateTime = MIntervalRules.CreateTime;
            _currrules.UpdateTime = MIntervalRules.UpdateTime;
        }

        public void ConvertToMBidTimeIntervalRule()
        {
            // The reverse copy, from _currrules into MIntervalRules, over the same field set. A
            // null _currrules is first replaced with a default object.
            if (_currrules == null) { _currrules = new MBidKeywordRules(); _currrules.SetDefault(); }
            MIntervalRules.KeywordID = _currrules.KeyWordID;
            MIntervalRules.Device = _currrules.Device;
            MIntervalRules.Type = _currrules.Type;
            MIntervalRules.AdRankBegin = _currrules.AdRankBegin;
            MIntervalRules.AdRankEnd = _currrules.AdRankEnd;
            MIntervalRules.RankType = _currrules.RankType;
            MIntervalRules.MaxBid = _currrules.MaxBid;
            MIntervalRules.MaxBidType = _currrules.MaxBidType;
            MIntervalRules.MinBidType = _currrules.MinBidType;
            MIntervalRules.IsEnableEstimate = _currrules.IsEnableEstimate;
            MIntervalRules.RegionType = _currrules.RegionType;
            MIntervalRules.Region = _currrules.Region;
            MIntervalRules.DefaultRegion = _currrules.DefaultRegion;
            MIntervalRules.MinBid = _currrules.MinBid;
            MIntervalRules.Priority = _currrules.Priority;
            MIntervalRules.Strategy = _currrules.Strategy;
            MIntervalRules.RestorePrice = _currrules.RestorePrice;
            MIntervalRules.CreateTime = _currrules.CreateTime;
            MIntervalRules.UpdateTime = _currrules.UpdateTime;
        }

        /// <summary>
        /// Forwards template parts from a price toggle button to the FixedPriceComboBox that hosts
        /// it. The box is found as the TemplatedParent of the button's parent Grid. If the sender
        /// is not that button, or there is no Grid, nothing happens.
        /// </summary>
        private void ToggleButton_OnApplyTemplated(object sender, TextBox arg1, TextBlock arg2, TextBlock arg3)
        {
            FixedPriceToggleButton toggleButton = sender as FixedPriceToggleButton;
            if (toggleButton == null) return;
            FixedPriceComboBox box = toggleButton.Parent as Grid == null ? null : (toggleButton.Parent as Grid).TemplatedParent as FixedPriceComboBox;
            if (box == null) return;
            box.ToggleButton_OnApplyTemplated(arg1, arg2, arg3);
        }
        #endregion
    }
}
