/*
 * Dialog that collects a mobile bidding rule for a set of keywords and then either creates new
 * bidding tasks or rewrites existing ones. The constructor stores the caller's key, keyword IDs
 * and tasks, and wires the control handlers. The Loaded handler fills the folder, strategy,
 * virtual-price, interval and region lists. In edit mode with a single task, it also reloads that
 * task's stored rule into the controls. On confirm, getBiddingRule reads and validates the
 * controls into one template MBidding; AddRuleOption or SaveRuleOption then copies it onto each
 * keyword's task, resolves regions through SetRegion, persists the tasks and calls saveFolder.
 * Input errors are thrown, caught in the two save methods and shown in a dialog while the window
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Pro.Exceptions;
using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Model.Analytics;
using Pro.Model.Bidding;
using Pro.Model.Bidding.Enum;
using Pro.Model.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Analytics;
using MelriRio;
using Pro.Log;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.API.Shenma;
using Pro.API;

namespace Pro.ProBiddingAd.Shenma.Editor
{
    public partial class BiddingRuleMobile : FixedWindow
    {
        /// <summary>
        /// Caller's key, which is either an account key (DBType.Bidding, whose Key is parsed as the
        /// account ID) or a Shenma_Mobile_Bidding key. Its Type decides how regions are gathered
        /// and whether AddRuleOption saves anything.
        /// </summary>
        DBKey aDBKey = new DBKey();//账户DBKey
        /// <summary>
        /// Fixed key for the bidding, rule, folder and folder-link tables; every task and folder
        /// read or write in this dialog goes through it.
        /// </summary>
        DBKey aDBKeyBid = new DBKey() { Type = DBType.Shenma_Mobile_Bidding };//Bidding表DBKey
        /// <summary>
        /// Tasks handed in by the caller. In edit mode, their count is displayed, and the first one
        /// (or all of them, when there are several) is reread. With a mobile-bidding key, they also
        /// feed the region lookup.
        /// </summary>
        List<MBidding> abids = new List<MBidding>();//从竞价管理明细界面传来的关键词

        //规则返回结果集
        public BiddingRuleResult Result { get; set; }
        /// <summary>
        /// 调价关键词ID集合
        /// </summary>
        List<string> Keywordids = new List<string>();

        /// <summary>
        /// Set by the constructor and used by Btn_Sure_Click to route to AddRuleOption or
        /// SaveRuleOption.
        /// </summary>
        private bool isAdd = true;//当前操作是添加还是修改true是添加，false是修改

        /// <summary>
        /// Filled only when a single task is reloaded for editing. saveFolder compares the chosen
        /// folder against it to set Result.IsFolderNew, so in add mode it stays empty and any
        /// chosen folder counts as new.
        /// </summary>
        private string loadfoldname = string.Empty;//修改时关键词原来所在的文件夹

        /// <summary>
        /// 第一个参数是账户Key或是计划Key，第二个是关键词的ID集合
        /// </summary>
        /// <param name="dbkey">账户Key或是计划Key</param>
        /// <param name="keywrodids">关键词ID集合</param>
        /// <param name="bids">竞价管理明细界面传来的关键词</param>
        /// <param name="isadd">true是添加，false是修改</param>
        public BiddingRuleMobile(DBKey dbkey, List<string> keywrodids, List<MBidding> bids, bool isadd)
        {
            InitializeComponent();
            // Both absolute-rank boxes start ticked, so head and bottom rules default to
            // RankType.Absolute unless the user clears them.
            CheckBox_AbsoluteRank_Top.IsChecked = true;
            CheckBox_AbsoluteRank_Bottom.IsChecked = true;
            this.isAdd = isadd;
            this.aDBKey = dbkey;
            this.Keywordids = keywrodids;
            this.abids = bids;
            // Result starts as not complete and with no new folder; the confirm, cancel and save
            // paths overwrite these flags.
            this.Result = new BiddingRuleResult();
            this.Result.IsComplete = false;
            this.Result.IsFolderNew = false;

            // Loading of folders, regions and stored rule values waits for the Loaded event; until
            // then the lists built there are empty.
            this.Loaded += new RoutedEventHandler(BiddingRule_Loaded);
            this.Btn_Cancle.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Cancle2.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Sure.Click += new RoutedEventHandler(Btn_Sure_Click);
            this.ComboBox_Folder.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Folder_SelectionChanged);
            // Checked and Unchecked both go to Radio_Once_Checked, and IsChecked is assigned only
            // after the wiring, so the handler runs for the initial state and the time control is
            // set before the window loads.
            this.Radio_MobileOnce.Checked += new RoutedEventHandler(Radio_Once_Checked);
            this.Radio_MobileOnce.Unchecked += new RoutedEventHandler(Radio_Once_Checked);
            this.Radio_MobileOnce.IsChecked = true;
            this.ComboBox_VitrualPriceType.SelectionChanged += new SelectionChangedEventHandler(ComboBox_VitrualPriceType_SelectionChanged);
            this.ComboBox_right_be.SelectionChanged += new SelectionChangedEventHandler(ComboBox_right_be_SelectionChanged);
            this.ComboBox_left_be.SelectionChanged += new SelectionChangedEventHandler(ComboBox_left_be_SelectionChanged);
            // Typing in either end of a range re-derives the matching preset combo selection; see
            // the two TextChanged handlers.
            this.textbox_right_rank_begin.TextChanged += new TextChangedEventHandler(textbox_right_rank_TextChanged);
            this.textbox_right_rank_end.TextChanged += new TextChangedEventHandler(textbox_right_rank_TextChanged);
            this.textbox_left_rank_begin.TextChanged += new TextChangedEventHandler(textbox_left_rank_TextChanged);
            this.textbox_left_rank_end.TextChanged += new TextChangedEventHandler(textbox_left_rank_TextChanged);
            this.CheckBox_SaveFolder.Checked += new RoutedEventHandler(CheckBox_SaveFolder_Checked);

            if (!isadd)
                this.Label_Title_Message.Content = "个调价关键词可以修改规则";
            // Both sliders span -1 to 1. getBiddingRule converts the speed slider to
            // EEnableEstimate and the priority slider to Priority.
            this.BiddingSpeedSlider_Priority.Minimum = -1;
            this.BiddingSpeedSlider_Priority.Maximum = 1;

            this.MobileBiddingSpeedSlider.Minimum = -1;
            this.MobileBiddingSpeedSlider.Maximum = 1;
        }

        /// <summary>
        /// Ticking the save-to-folder box hides the warning that Loaded shows when several edited
        /// tasks sit in different folders, because saveFolder then links all of the keywords to the
        /// one chosen folder.
        /// </summary>
        void CheckBox_SaveFolder_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Label_Diff.Visibility == Visibility.Visible)
                this.Label_Diff.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Head-range preset: the item's Tag is the first rank, and the range always spans three
        /// positions, e.g. Tag 4 fills 4 and 6. A Tag that converts to 0 leaves both boxes
        /// unchanged, so the user can type a custom range.
        /// </summary>
        void ComboBox_left_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbi = this.ComboBox_left_be.SelectedItem as ComboBoxItem;
            if (cbi == null)
                return;
            var tag_number = MyConvert.ToInt(cbi.Tag);
            if (tag_number == 0)
                return;
            // Each text assignment raises textbox_left_rank_TextChanged, which sets this combo's
            // index back to 0 or 1 from the two values. When it fires for the first box, the
            // second box still holds its old value.
            this.textbox_left_rank_begin.Text = tag_number.ToString();
            this.textbox_left_rank_end.Text = (tag_number + 2).ToString();
        }

        /// <summary>
        /// Same as the head preset handler, applied to the bottom range boxes.
        /// </summary>
        void ComboBox_right_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbi = this.ComboBox_right_be.SelectedItem as ComboBoxItem;
            if (cbi == null)
                return;
            var tag_number = MyConvert.ToInt(cbi.Tag);
            if (tag_number == 0)
                return;
            this.textbox_right_rank_begin.Text = tag_number.ToString();
            this.textbox_right_rank_end.Text = (tag_number + 2).ToString();
        }

        /// <summary>
        /// Keeps the head preset combo in step with typed values: exactly 1 to 3 selects index 0,
        /// and any other pair selects index 1.
        /// </summary>
        void textbox_left_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            var start = MyConvert.ToInt(textbox_left_rank_begin.Text.Trim());
            var end = MyConvert.ToInt(textbox_left_rank_end.Text.Trim());
            if (start == 1 && end == 3)
                ComboBox_left_be.SelectedIndex = 0;
            else
                ComboBox_left_be.SelectedIndex = 1;
        }

        /// <summary>
        /// Bottom-range counterpart: 1 to 3 selects index 0, and anything else selects index 1.
        /// </summary>
        void textbox_right_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            var start = MyConvert.ToInt(textbox_right_rank_begin.Text.Trim());
            var end = MyConvert.ToInt(textbox_right_rank_end.Text.Trim());
            if (start == 1 && end == 3)
                ComboBox_right_be.SelectedIndex = 0;
            else
                ComboBox_right_be.SelectedIndex = 1;
        }

        /// <summary>
        /// Each time the once/loop choice flips, the schedule control is reset to a seven-day
        /// window from now with an empty hour range, and it is told whether once mode is on. Any
        /// schedule entered earlier is discarded. The week radio's label then changes to match the
        /// mode.
        /// </summary>
        void Radio_Once_Checked(object sender, RoutedEventArgs e)
        {
            this.DTimeControl_SetRunOnWeek.SetDateTimeRange(DateTime.Now, DateTime.Now.AddDays(7), new MBiddingTimeRange(), this.Radio_MobileOnce.IsChecked.Value);
            if (Radio_MobileOnce.IsChecked.Value)
                Radio_RunOnWeek.Content = "开始时间设定";
            else
                Radio_RunOnWeek.Content = "周期时间设定";
        }

        /// <summary>
        /// Picking the appended "__newfolder" entry clears the selection instead of keeping it, so
        /// no existing folder is chosen. getBiddingRule takes the folder name from the combo's
        /// text.
        /// </summary>
        void ComboBox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ComboBox_Folder.SelectedValue != null && this.ComboBox_Folder.SelectedValue.ToString() == "__newfolder")
            {
                this.ComboBox_Folder.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The result is marked complete before saving. The save method sets DialogResult and
        /// closes only on success; on failure it shows the message and the window stays open.
        /// </summary>
        void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            this.Result.IsComplete = true;
            this.Result.IsFolderNew = false;
            if (isAdd)
                AddRuleOption();
            else
                SaveRuleOption();
        }

        /// <summary>
        /// Cancel clears both result flags before closing, so the caller sees no change.
        /// </summary>
        void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Result.IsComplete = false;
            this.Result.IsFolderNew = false;
            this.Close();
        }

        void BiddingRule_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 1 is the tab that the edit load below also selects for BidLeft and
            // BidLeftMobile rules.
            this.TabControl_Target.SelectedIndex = 1;

            // Add mode shows the number of keyword IDs; edit mode shows the number of passed-in
            // tasks.
            if (isAdd)
                this.Label_keyword_num.Content = Keywordids.Count;
            else
                this.Label_keyword_num.Content = this.abids.Count;

           // The folder and combo lists must be filled before the edit block below selects stored
           // values in them.
           this.InitLoadingFolder();
           this.InitLoadingComboBox();

           // The default-region option (Type 0) is always first. InitLoadingRegions appends the
           // specified-region option (Type 1) only when it finds provinces, so index 1 exists only
           // then.
           this.regionTypes.Add(new RegionType() { Text = "推广计划默认地域", Type = 0 });
           ComboBox_RegionType.ItemsSource = this.regionTypes;
           ComboBox_RegionType.DisplayMemberPath = "Text";
           ComboBox_RegionType.SelectedValuePath = "Type";
           ComboBox_RegionType.SelectedIndex = 0;
           // The handler is attached after SelectedIndex = 0, so the initial selection does not
           // run it. The province and city combos start hidden to match the default type.
           ComboBox_RegionType.SelectionChanged += new SelectionChangedEventHandler(ComboBox_RegionType_SelectionChanged);
           ComboBox_Region.Visibility = Visibility.Hidden;
           ComboBox_RegionCity.Visibility = Visibility.Hidden;
           // On a false return, the first dock panel is shown, the second is hidden, the flags are
           // cleared and loading stops.
           if (!InitLoadingRegions(abids))
           {
               this.Result.IsComplete = false;
               this.Result.IsFolderNew = false;
               this.myDockPanel1.Visibility = Visibility.Visible;
               this.myDockPanel2.Visibility = Visibility.Hidden;
              return;
           }

            #region 如果是修改状态的话
            // Only a single edited task is reloaded into the controls. With several tasks, the
            // form keeps its defaults and only the folder comparison further down runs.
            if (!isAdd && abids.Count == 1)
            {
                // The task is reread by its uuid, and its rule is looked up by the same uuid. The
                // rule may be null; then only the sliders, the schedule and the folder are
                // restored.
                var bidding = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                var rule = BBiddingRules.GetMBiddingRules(aDBKeyBid, bidding.Biddinguuid);
                if (rule != null)
                {
                    // Ways selects the loop or once radio. Switching to loop raises
                    // Radio_Once_Checked through Unchecked, and the stored interval goes into the
                    // interval combo's text.
                    switch (bidding.Ways)
                    {
                        case EBiddingWays.Time:/*周期*/
                            this.Radio_MobileLoop.IsChecked = true;
                            this.ComboBox_Loop.Text = rule.ScheduleInterval.ToString();
                            break;
                        case EBiddingWays.逐词移动出价:/*一次*/
                            this.Radio_MobileOnce.IsChecked = true;
                            break;
                    }

                    // Each rule type selects its tab: BidBase 0, the head types 1, the bottom
                    // types 2, and Only 3.
                    switch (rule.Type)
                    {
                        case EBiddingRulesType.BidBase:/*手动*/
                            this.TabControl_Target.SelectedIndex = 0;
                            break;
                        case EBiddingRulesType.BidLeft:
                        case EBiddingRulesType.BidLeftMobile:
                            this.TabControl_Target.SelectedIndex = 1;

                            // When begin equals end, the rule is a fixed position: the rank combo
                            // index is the rank minus one, e.g. rank 2 selects index 1. For a
                            // range, preset index 8 is chosen first, and then the stored ends are
                            // written. Writing them fires TextChanged, which re-derives the preset
                            // from the values.
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                Radio_LeftFixPostion.IsChecked = true;
                                combobox_left_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else
                            {
                                ComboBox_left_be.SelectedIndex = 8;
                                Radio_LeftSpacePostion.IsChecked = true;
                                this.textbox_left_rank_begin.Text = rule.AdRankBegin.ToString();
                                this.textbox_left_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            // The absolute-rank box is ticked only when the stored RankType is
                            // Absolute; any other value clears it.
                            CheckBox_AbsoluteRank_Top.IsChecked = rule.RankType == (int)RankType.Absolute;
                            break;
                        case EBiddingRulesType.BidRight:
                        case EBiddingRulesType.BidRightMobile:
                            this.TabControl_Target.SelectedIndex = 2;
                            // Same fixed-versus-range handling as the head branch, using the
                            // bottom controls.
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                Radio_RightFixPostion.IsChecked = true;
                                combobox_right_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else
                            {
                                ComboBox_right_be.SelectedIndex = 8;
                                Radio_RightSpacePostion.IsChecked = true;
                                this.textbox_right_rank_begin.Text = rule.AdRankBegin.ToString();
                                this.textbox_right_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            CheckBox_AbsoluteRank_Bottom.IsChecked = rule.RankType == (int)RankType.Absolute;
                            break;
                        case EBiddingRulesType.Only:
                            this.TabControl_Target.SelectedIndex = 3;
                            break;
                    }
                    // Prices are shown with two decimals, the same precision the getters round to
                    // on save.
                    this.MyTextBox_MaxPrice.Text = rule.MaxBid.ToString("f2");
                    this.MyTextBox_MinPrice.Text = rule.MinBid.ToString("f2");

                    // Region must have at least three characters for this Substring. A code ending
                    // in 000 is matched directly against the province list. Otherwise its province
                    // is the same code with the last three digits replaced by 000, e.g. 310101
                    // gives 310000.
                    string regioncode_two = rule.Region.Substring(rule.Region.Length - 3);
                    if (regioncode_two == "000")
                    {
                        foreach (MRegionCodeItem itemr in this.ComboBox_Region.Items)
                        {
                            if (itemr.areacode == rule.Region)
                            {
                                ComboBox_Region.SelectedItem = itemr;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Selecting the province runs ComboBox_Region_SelectionChanged, which
                        // replaces the city items. The city loop below therefore searches the new
                        // province's cities.
                        string p = rule.Region.Substring(0, rule.Region.Length - 3) + "000";
                        foreach (MRegionCodeItem itemr in this.ComboBox_Region.Items)
                        {
                            if (itemr.areacode == p)
                            {
                                ComboBox_Region.SelectedItem = itemr;
                                break;
                            }
                        }
                        // The city is matched on the full stored code after the province selection
                        // has rebuilt this list.
                        foreach (MRegionCodeItem itemr in this.ComboBox_RegionCity.Items)
                        {
                            if (itemr.areacode == rule.Region)
                            {
                                ComboBox_RegionCity.SelectedItem = itemr;
                                break;
                            }
                        }
                    }

                    // Index 1 exists only when InitLoadingRegions found provinces. Selecting it
                    // runs ComboBox_RegionType_SelectionChanged, which shows the region combos.
                    if (rule.RegionType == 0)
                        ComboBox_RegionType.SelectedIndex = 0;
                    else if (rule.RegionType == 1)
                        ComboBox_RegionType.SelectedIndex = 1;

                }

                // Each item's Key is cast back to the strategy enum and compared. Without a rule,
                // nothing matches and the default index 0 stays.
                foreach (KeyValue objKeyValue in this.ComboBox_Strategy.Items)
                {
                    if (rule != null && (EBiddingRulesStrategy)objKeyValue.Key == rule.Strategy)
                    {
                        ComboBox_Strategy.SelectedItem = objKeyValue;
                        break;
                    }
                }
                // Slider values come from the task record, not from the rule: IsEnableEstimate as
                // its integer, and Priority as stored.
                this.MobileBiddingSpeedSlider.Value = (int)bidding.IsEnableEstimate;
                this.BiddingSpeedSlider_Priority.Value = bidding.Priority;
                // Percent values are stored as fractions and shown multiplied by 100, e.g. 0.25
                // shows as 25. A stored type with no matching item leaves the default selection.
                foreach (KeyValue objKeyValue in this.ComboBox_VitrualPriceType.Items)
                {
                    if (rule != null && (int)objKeyValue.Key == rule.VirtualHeightType)
                    {
                        ComboBox_VitrualPriceType.SelectedItem = objKeyValue;
                        //虚拟排名类型为“固定价格，虚拟排名只能填入0.1-99.9的数字”
                        if (1 == rule.VirtualHeightType)
                            this.TextBox_VitrualPriceValue.Text = rule.VirtualHeight.ToString("f2");
                        //虚拟排名类型为“比例”，那么虚拟排名的范围控制1%-9999%之间
                        if (2 == rule.VirtualHeightType)
                            this.TextBox_VitrualPriceValue.Text = (rule.VirtualHeight * 100).ToString("f0");
                        break;
                    }
                }
                // A null hour range means run-at-once. Otherwise the week radio is set and the
                // stored dates and hours are loaded. This must come after the Ways radio above,
                // because its handler resets the schedule control.
                if (null == bidding.OptHours)
                {
                    Radio_RunOnTime.IsChecked = true;
                }
                else
                {
                    Radio_RunOnWeek.IsChecked = true;
                    DTimeControl_SetRunOnWeek.SetDateTimeRange(bidding.StartDate, bidding.EndDate, bidding.OptHours, this.Radio_MobileOnce.IsChecked.Value);
                }

                // Folder membership is looked up by keyword ID. A found name ticks the folder box,
                // fills the combo text and is kept in loadfoldname for saveFolder's new-folder
                // check.
                string loadfoldername = BFolderRelation.FolderName(this.aDBKeyBid, bidding.KeywordId);
                if (!string.IsNullOrEmpty(loadfoldername))
                {
                    CheckBox_SaveFolder.IsChecked = true;
                    this.ComboBox_Folder.Text = loadfoldername;
                    loadfoldname = loadfoldername;
                }
            }
            #endregion

            #region 如果是修改状态，检查文件夹和地域
            // For several tasks, each task's folder is compared with the first one's. The warning
            // label is shown at the first mismatch, and the loop stops there.
            if (!isAdd && abids.Count > 1)
            {
                var bidding = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                string loadfoldername = BFolderRelation.FolderName(this.aDBKeyBid, bidding.KeywordId);

                for (int i = 1; i < abids.Count; i++)
                {
                    bidding = BBidding.GetMBidding(aDBKeyBid, abids[i].Biddinguuid);
                    string _loadfoldername = BFolderRelation.FolderName(this.aDBKeyBid, bidding.KeywordId);
                    if (loadfoldername != _loadfoldername)
                    {
                        this.Label_Diff.Visibility = Visibility.Visible;
                        break;
                    }
                }
                
            }
            #endregion
        }

        /// <summary>
        /// Type 1 shows the province and city combos, and any other type hides them. get_bidRegion
        /// reads the same selection to decide whether a region is required.
        /// </summary>
        void ComboBox_RegionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RegionType rtype = ComboBox_RegionType.SelectedItem as RegionType;
            switch (rtype.Type)
            {
                case 1:
                    ComboBox_Region.Visibility = Visibility.Visible;
                    ComboBox_RegionCity.Visibility = Visibility.Visible;
                    break;
                default:
                    ComboBox_Region.Visibility = Visibility.Hidden;
                    ComboBox_RegionCity.Visibility = Visibility.Hidden;
                    break;
            }
        }

        #region 设置界面初始值
        //初始化文件夹
        private void InitLoadingFolder()
        {
            // The binding paths are the EFolder member names turned into strings with ToString.
            ComboBox_Folder.SelectedValuePath = EFolder.Folderuuid.ToString();
            ComboBox_Folder.DisplayMemberPath = EFolder.Name.ToString();
            var objBFolder = new BFolder();

            // When GetList returns null, the combo stays empty and has no new-folder entry.
            // Otherwise the "__newfolder" entry is appended last and the first item is
            // preselected; when no folder exists, that first item is the new-folder entry.
            var rows = objBFolder.GetList(aDBKeyBid);
            if (rows != null)
            {
                var newfolder = new MFolder();
                newfolder.Folderuuid = "__newfolder"; newfolder.Name = "新增调价文件夹"; newfolder.IsNewFolder = true;
                rows.Add(newfolder);
                ComboBox_Folder.ItemsSource = rows;
                if (ComboBox_Folder.Items.Count > 0)
                    ComboBox_Folder.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Backs ComboBox_RegionType. Loaded adds the default option, and InitLoadingRegions may
        /// add the specified option.
        /// </summary>
        List<RegionType> regionTypes = new List<RegionType>();
        /// <summary>
        /// Province data keyed by the code that ComboBox_Region_SelectionChanged looks up with the
        /// selected province's areacode. Each value holds the province item and its city items.
        /// </summary>
        Dictionary<string, MRegionProvinceItem> AllRegionDic;
        /// <summary>
        /// Province items shown in ComboBox_Region, in the dictionary's key order.
        /// </summary>
        List<MRegionCodeItem> AllRegionList;
        //初始化地域
        private bool InitLoadingRegions(List<MBidding> bids)
        {
            // The province handler is attached before ItemsSource is assigned, so the index 0
            // selection at the end also fills the city combo.
            this.ComboBox_Region.SelectedValuePath = "areacode";
            this.ComboBox_Region.DisplayMemberPath = "areaname";
            this.ComboBox_RegionCity.SelectedValuePath = "areacode";
            this.ComboBox_RegionCity.DisplayMemberPath = "areaname";
            ComboBox_Region.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Region_SelectionChanged);

            // Keyword IDs are grouped by account ID. An account key puts all of the caller's
            // keyword IDs under that one account. A mobile-bidding key groups the passed-in tasks
            // by their AccountId, e.g. tasks of accounts 7, 7 and 9 give two entries. Other key
            // types leave the map empty.
            Dictionary<long, List<string>> regionDic = new Dictionary<long, List<string>>();
            switch (aDBKey.Type)
            {
                case DBType.Bidding:
                    regionDic[MyConvert.ToLong(aDBKey.Key)] = Keywordids;
                    break;
                case DBType.Shenma_Mobile_Bidding:
                    foreach (var bidding in bids)
                    {
                        if (regionDic.ContainsKey(bidding.AccountId))
                            regionDic[bidding.AccountId].Add(bidding.KeywordId.ToString());
                        else
                            regionDic[bidding.AccountId] = new List<string>() { bidding.KeywordId.ToString() };
                    }
                    break;
            }
            // The lookup returns provinces together with their cities for the grouped keywords.
            AllRegionDic = BiddingGetPlanRegions.GetRegionsByKeywordid(regionDic);

            AllRegionList = new List<MRegionCodeItem>();
            foreach (string key in AllRegionDic.Keys)
            {
                AllRegionList.Add(AllRegionDic[key].ProvinceItem);
            }
            // With no provinces, only the default-region option remains and the province combo
            // gets no items. Both paths return true.
            if (AllRegionList.Count > 0)
                regionTypes.Add(new RegionType() { Text = "指定地域", Type = 1 });
            else
                return true;
            // Selecting index 0 runs ComboBox_Region_SelectionChanged, so the first province's
            // cities appear right away.
            ComboBox_Region.ItemsSource = AllRegionList;
            ComboBox_Region.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Fills the strategy, virtual-price and interval combos. Each KeyValue's Key holds the
        /// enum value that getBiddingRule and the edit load cast back, and the displayed text comes
        /// from the enum's attached binder data.
        /// </summary>
        private void InitLoadingComboBox()
        {
            //初始化下拉列表内容
            List<KeyValue> list = new List<KeyValue>();
            KeyValue kv = new KeyValue();
            kv.Key = EBiddingRulesStrategy.Rank;
            kv.Value = EBiddingRulesStrategy.Rank.GetAttachBinderData();
            list.Add(kv);
            KeyValue kv1 = new KeyValue();
            kv1.Key = EBiddingRulesStrategy.Spend;
            kv1.Value = EBiddingRulesStrategy.Spend.GetAttachBinderData();
            list.Add(kv1);
            KeyValue kv2 = new KeyValue();
            kv2.Key = EBiddingRulesStrategy.ClickRate;
            kv2.Value = EBiddingRulesStrategy.ClickRate.GetAttachBinderData();
            list.Add(kv2);
            ComboBox_Strategy.ItemsSource = list;
            // No SelectedValuePath is set, so SelectedValue is the selected KeyValue itself, which
            // getBiddingRule relies on. The string assignment matches no item, and SelectedIndex =
            // 0 makes the actual selection.
            ComboBox_Strategy.SelectedValue = "Key";
            ComboBox_Strategy.DisplayMemberPath = "Value";
            ComboBox_Strategy.SelectedIndex = 0;

            // The item order NoSet, Price, Percent gives indices 0, 1 and 2, which
            // ComboBox_VitrualPriceType_SelectionChanged branches on.
            List<KeyValue> listvp = new List<KeyValue>();
            KeyValue kvp = new KeyValue();
            kvp.Key = EVirtualType.NoSet;
            kvp.Value = EVirtualType.NoSet.GetAttachBinderData();
            listvp.Add(kvp);
            KeyValue kvp1 = new KeyValue();
            kvp1.Key = EVirtualType.Price;
            kvp1.Value = EVirtualType.Price.GetAttachBinderData();
            listvp.Add(kvp1);
            KeyValue kvp2 = new KeyValue();
            kvp2.Key = EVirtualType.Percent;
            kvp2.Value = EVirtualType.Percent.GetAttachBinderData();
            listvp.Add(kvp2);
            ComboBox_VitrualPriceType.ItemsSource = listvp;
            ComboBox_VitrualPriceType.SelectedValue = "Key";
            ComboBox_VitrualPriceType.DisplayMemberPath = "Value";
            ComboBox_VitrualPriceType.SelectedIndex = 0;

            // The numeric entries are intervals that get_scheduleInterval checks against 5 to 300,
            // and index 2 preselects 30. The last entry is not a number, so the integer parse
            // fails while it remains the text.
            ComboBox_Loop.Items.Add("120");
            ComboBox_Loop.Items.Add("60");
            ComboBox_Loop.Items.Add("30");
            ComboBox_Loop.Items.Add("15");
            ComboBox_Loop.Items.Add("10");
            ComboBox_Loop.Items.Add("5");
            ComboBox_Loop.Items.Add("自定义");
            this.ComboBox_Loop.SelectedIndex = 2;
        }

        /// <summary>
        /// Rebuilds the city combo for the chosen province. If the province has cities, the first
        /// one whose name is in MyTools.ProvincialCapital moves to the front, or to second place
        /// when the first item is named "全部". For example, [全部, A, Cap] becomes [全部, Cap, A]. If
        /// the province has no cities, a single disabled placeholder with no area code is shown.
        /// </summary>
        void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MRegionCodeItem item = this.ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (item == null)
                return;
            // Provinces missing from AllRegionDic leave the city combo as it was.
            if (!AllRegionDic.ContainsKey(item.areacode))
                return;
            if (AllRegionDic[item.areacode].CityItems.Count > 0)
            {
                ComboBox_RegionCity.IsEnabled = true;
                MRegionCodeItem zhixiashi = AllRegionDic[item.areacode].CityItems.Find(p => MyTools.ProvincialCapital.ContainsValue(p.areaname));
                if (zhixiashi != null)
                {
                    // The reorder edits the cached list inside AllRegionDic, so it persists across
                    // selections. Repeating it yields the same order.
                    AllRegionDic[item.areacode].CityItems.Remove(zhixiashi);
                    if (AllRegionDic[item.areacode].CityItems.Count > 0)
                    {
                        if (AllRegionDic[item.areacode].CityItems[0].areaname == "全部")
                            AllRegionDic[item.areacode].CityItems.Insert(1, zhixiashi);
                        else
                            AllRegionDic[item.areacode].CityItems.Insert(0, zhixiashi);
                    }
                    else
                    {
                        AllRegionDic[item.areacode].CityItems.Insert(0, zhixiashi);
                    }
                }

                ComboBox_RegionCity.ItemsSource = AllRegionDic[item.areacode].CityItems;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                // The placeholder has no area code, which makes get_bidRegion fall back to the
                // province's code.
                ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "无" } };
                ComboBox_RegionCity.IsEnabled = false;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
        }

        //选择虚拟排名的值类型“0”不设置；“1”表示固定价格；“2”表示固定百分比
        void ComboBox_VitrualPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 (NoSet) hides and disables the value box and clears the unit label. Index 1
            // (Price) shows the 元 unit, and index 2 (Percent) shows %.
            this.TextBox_VitrualPriceValue.Visibility = Visibility.Visible;
            if (ComboBox_VitrualPriceType.SelectedIndex == 0)
            {
                this.TextBox_VitrualPriceValue.IsEnabled = false;
                this.TextBox_VitrualPriceValue.Visibility = Visibility.Hidden;
                this.Labbel_Virtual.Content = null;
            }
            else if (ComboBox_VitrualPriceType.SelectedIndex == 1)
            {
                this.TextBox_VitrualPriceValue.IsEnabled = true;
                this.Labbel_Virtual.Content = "元";
            }
            else
            {
                this.TextBox_VitrualPriceValue.IsEnabled = true;
                this.Labbel_Virtual.Content = "%";
            }
        }
        #endregion

        #region 读取界面初值
        // 获取投放地区
        string get_bidRegion()
        {
            // The default-region type returns an empty string, and SetRegion later fills the
            // region from the plan or account. Any other or missing type requires a selected
            // province. A city with an area code wins; otherwise, including the placeholder, the
            // province code is used.
            RegionType regiontype = ComboBox_RegionType.SelectedItem as RegionType;
            if (regiontype != null)
                if (regiontype.Type == 0)
                    return string.Empty;
            if (this.ComboBox_Region.SelectedItem == null || this.ComboBox_Region.Text == String.Empty)
                throw new BidException("对不起，采样地域不能为空，请重新选择或分计划添加关键词！当前选择关键词没有共同的投放地区！");
            else
            {
                MRegionCodeItem regionItem = null;
                if (this.ComboBox_RegionCity.Items.Count > 0)
                    regionItem = this.ComboBox_RegionCity.SelectedItem as MRegionCodeItem;
                if (regionItem == null || string.IsNullOrEmpty(regionItem.areacode))
                    regionItem = this.ComboBox_Region.SelectedItem as MRegionCodeItem;
                if (regionItem == null)
                    throw new Exception("采样地域获取失败！");
                return regionItem.areacode;
            }
        }

        // 获取最小出价
        private double get_MinPrice()
        {
            // Accepts 0.45 to 999.99 inclusive and rounds to cents after the range check, so 0.454
            // passes and becomes 0.45, while 0.449 is rejected.
            double minPrice = 0.45;
            if (!double.TryParse(MyTextBox_MinPrice.Text.Trim(), out minPrice))
            {
                throw new BidException("最小价格输入不正确");
            }

            if (minPrice > 999.99 || minPrice < 0.45)
            {
                throw new BidException("最小出价超出 0.45~999.99 正常范围");
            }
            minPrice = Math.Round(minPrice, 2);
            return minPrice;
        }

        // 获取最大出价
        private double get_MaxPrice()
        {
            // Accepts 0.1 to 999.99, and the value must not be below the validated minimum. The
            // minimum's own errors therefore surface here once the maximum passes its checks, e.g.
            // a max of 0.3 with a min of 0.5 fails the comparison.
            double maxPrice = 0;
            if (!double.TryParse(MyTextBox_MaxPrice.Text.Trim(), out maxPrice))
            {
                throw new BidException("最高出价输入不正确");
            }

            if (maxPrice > 999.99 || maxPrice < 0.1)
            {
                throw new BidException("最高出价超出0.1~999正常范围");
            }
            if (maxPrice < get_MinPrice())
            {
                throw new BidException("最高出价不能小于 " + get_MinPrice().ToString("f2"));
            }
            maxPrice = Math.Round(maxPrice, 2);
            return maxPrice;
        }

        //定时类型运行间隔
        private int get_scheduleInterval()
        {
            // Once mode returns 30 without reading the combo. Loop mode needs an integer from 5 to
            // 300, e.g. 120 passes, while 3 or non-numeric text throws.
            int scheduleInterval = 30;
            if (!this.Radio_MobileLoop.IsChecked.Value)
                return scheduleInterval;
            else
            {
                if (!int.TryParse(this.ComboBox_Loop.Text.Trim(), out scheduleInterval))
                {
                    throw new BidException("运行间隔输入不正确");
                }
                if (scheduleInterval > 300 || scheduleInterval < 5)
                {
                    throw new BidException("运行间隔超出正常范围5~300分钟");
                }
                return scheduleInterval;
            }
        }

        /// <summary>
        /// NoSet returns 0 without parsing. Price must be above 0 and at most 100. Percent must be
        /// above 1 and at most 100, so 1 is rejected and 1.5 accepted. The value is returned as
        /// typed, and getBiddingRule scales percents.
        /// </summary>
        private double get_VirtualPrice(EVirtualType VirtualType)
        {
            string vPrice = this.TextBox_VitrualPriceValue.Text.Trim();
            double virtualPrice = 0;
            if (VirtualType == EVirtualType.NoSet)
                return virtualPrice;
            if (!double.TryParse(vPrice.Trim(), out virtualPrice))
            {
                throw new BidException("稳定价格输入不正确");
            }
            if (VirtualType == EVirtualType.Price)
            {
                if (virtualPrice > 100)
                {
                    throw new BidException("固定价格不能大于100元");
                }
                if (virtualPrice <= 0)
                {
                    throw new BidException("固定价格必须在0元以上");
                }
            }
            if (VirtualType == EVirtualType.Percent)
            {
                if (virtualPrice > 100)
                {
                    throw new BidException("比例价格不能大于100%");
                }
                if (virtualPrice <= 1)
                {
                    throw new BidException("比例价格必须在1%以上");
                }
            }
            return virtualPrice;
        }
        #endregion

        #region 执行保存操作

        /// <summary>
        /// Creates one new task per keyword row from the template, inserts them in one batch,
        /// records an analytics event, writes folder links and closes. BidException messages are
        /// shown as they are; any other exception is logged and shown as the generic save failure.
        /// </summary>
        private void AddRuleOption()
        {
            try
            {
                // Only an account key (the keyword page's tree key, DBType.Bidding) creates tasks here. With any other key
                // type nothing is saved and the dialog stays open.
                if (aDBKey.Type == DBType.Bidding)
                {
                    // All form validation runs here first, so a bad field throws before any
                    // database read or write.
                    MBidding _bidding = getBiddingRule(true);//获取当前调价规则 
                    RegionType rtype = ComboBox_RegionType.SelectedItem as RegionType;//获取地域类型
                    // Keyword rows are loaded for the caller's IDs. The plan is refetched only
                    // when a row's plan uuid differs from the cached one, so consecutive rows of
                    // one plan reuse it.
                    List<VKeyWord> vclist = BKeyWord.GetBiddingList(aDBKey, Keywordids);

                    List<MBidding> Biddings = new List<MBidding>();
                    List<string> keywordids = new List<string>();

                    VPlan tempPlan = new VPlan();
                    tempPlan.Planuuid = string.Empty;

                    // acc starts from the caller key. It is reloaded with a mobile key whenever it
                    // is null or the row's account differs from the caller key's ID.
                    Pro.Model.Shenma.MAccount acc = BAccount.GetMAccount(aDBKey);
                    foreach (var vk in vclist)
                    {
                        if (tempPlan.Planuuid != vk.Planuuid || string.IsNullOrEmpty(tempPlan.Planuuid))
                        {
                            List<VPlan> _planlist = BPlan.GetListByPlanId(aDBKey, new string[] { vk.PlanID.ToString() });
                            if (_planlist != null && _planlist.Count > 0)
                            {
                                tempPlan = _planlist[0];
                            }
                        }
                        if (acc == null || aDBKey.Key != vk.AccountID.ToString())
                        {
                            DBKey dbACC = new DBKey() { Key = vk.AccountID.ToString(), Type = DBType.Shenma_Mobile };
                            acc = BAccount.GetMAccount(dbACC);
                        }

                        // Collected keyword IDs are the ones saveFolder links or unlinks
                        // afterwards.
                        keywordids.Add(vk.KeyWordID.ToString());
                        MBidding m_temp = new MBidding();
                        m_temp.IsRunAtOnce = true;
                        m_temp.Biddinguuid = MyTools.NewGuid();
                        // AccountId comes from the template, which holds the caller key's ID, not
                        // from the row.
                        m_temp.AccountId = _bidding.AccountId;
                        m_temp.AdGroupId = vk.GroupID;
                        m_temp.AdGroupName = vk.VGroupName;
                        m_temp.BiddingPause = _bidding.BiddingPause;
                        m_temp.BiddingStatus = _bidding.BiddingStatus;
                        m_temp.Campaign = vk.VPlanName;
                        m_temp.CampaignId = vk.PlanID;
                        m_temp.ClientID = _bidding.ClientID;
                        m_temp.IsEnableEstimate = _bidding.IsEnableEstimate;

                        m_temp.CreateTime = DateTime.Now;
                        m_temp.Priority = _bidding.Priority;
                        // The starting price is the keyword's backup price when positive;
                        // otherwise it falls back to the group price.
                        if (vk.PriceBackup > 0)
                            m_temp.CurrentPrice = vk.PriceBackup;
                        else
                            m_temp.CurrentPrice = vk.GroupPrice;
                        m_temp.EndDate = _bidding.EndDate;
                        m_temp.Keyword = vk.KeyWord;
                        m_temp.KeywordId = vk.KeyWordID;
                        m_temp.KeywordPause = MyConvert.ToBool((int)vk.PauseBackup);
                        m_temp.KeywordStatus = (int)vk.OnlineStatus;
                        m_temp.MatchType = (int)vk.MatchTypeBackup;
                        m_temp.Network = DBType.Shenma_Mobile;
                        m_temp.OptHours = _bidding.OptHours;
                        m_temp.Priority = _bidding.Priority;
                        m_temp.QualityScope = MyConvert.ToInt(vk.Quality);
                        m_temp.Region = vk.Regions;
                        m_temp.ServiceId = DBKey.UserNameIndex;
                        m_temp.StartDate = _bidding.StartDate;
                        m_temp.UpdateTime = DateTime.Now;
                        m_temp.Visiturl = vk.Url;
                        m_temp.Ways = _bidding.Ways;
                        m_temp.MobileQuality = vk.MobileQuality;
                        // A ratio of 0 is treated as 1. Example: price 1.5 with ratio 1.25 gives
                        // 1.875, which rounds away from zero to 1.88.
                        m_temp.PriceRatio = Convert.ToDouble(vk.VPriceRatio);
                        if (m_temp.PriceRatio == 0)
                            m_temp.PriceRatio = 1;
                        m_temp.MobilePrice = Math.Round(m_temp.CurrentPrice * m_temp.PriceRatio, 2, MidpointRounding.AwayFromZero);
                        // The initial prices record the starting prices at creation.
                        m_temp.InitPrice = m_temp.CurrentPrice;
                        m_temp.InitMobilePrice = m_temp.MobilePrice;

                        m_temp.Rule = new MBiddingRules();
                        m_temp.Rule.Biddinguuid = m_temp.Biddinguuid;
                        m_temp.Rule.Rulesuuid = MyTools.NewGuid();
                        m_temp.Rule.AdRankBegin = _bidding.Rule.AdRankBegin;
                        m_temp.Rule.AdRankEnd = _bidding.Rule.AdRankEnd;
                        m_temp.Rule.BidStepSize = _bidding.Rule.BidStepSize;
                        m_temp.Rule.CreateTime = DateTime.Now;
                        m_temp.Rule.MaxBid = _bidding.Rule.MaxBid;
                        m_temp.Rule.MinBid = _bidding.Rule.MinBid;
                        // MinBid is floored at 0.1 for new tasks; SaveRuleOption copies MinBid
                        // without this floor.
                        if (m_temp.Rule.MinBid < 0.1)
                            m_temp.Rule.MinBid = 0.1;
                        // Sets the rule's RegionType and Region for this keyword from its plan,
                        // its account or the form.
                        SetRegion(rtype, _bidding, tempPlan, acc, m_temp);

                        m_temp.Rule.RivalType = _bidding.Rule.RivalType;
                        m_temp.Rule.RivalUrl = _bidding.Rule.RivalUrl;
                        m_temp.Rule.ScheduleInterval = _bidding.Rule.ScheduleInterval;
                        m_temp.Rule.SeoDomains = _bidding.Rule.SeoDomains;
                        m_temp.Rule.SeoPosition = _bidding.Rule.SeoPosition;
                        m_temp.Rule.SeoStrategy = _bidding.Rule.SeoStrategy;
                        m_temp.Rule.Step = _bidding.Rule.Step;
                        m_temp.Rule.Strategy = _bidding.Rule.Strategy;
                        m_temp.Rule.Type = _bidding.Rule.Type;
                        m_temp.Rule.UpdateTime = DateTime.Now;
                        m_temp.Rule.VirtualHeight = _bidding.Rule.VirtualHeight;
                        m_temp.Rule.VirtualHeightType = _bidding.Rule.VirtualHeightType;
                        m_temp.Rule.RankType = _bidding.Rule.RankType;
                        // Each new keyword-to-uuid pair is registered with BiddinguuidManager
                        // before the batch insert.
                        BiddinguuidManager.DicAdd(m_temp.KeywordId.ToString(), m_temp.Biddinguuid);
                        Biddings.Add(m_temp);
                    }
                    // The insert and analytics run only when rows were built. Folder links are
                    // still written, with an empty ID list if none were built.
                    if (Biddings.Count > 0)
                    {
                        BBidding.Insert(this.aDBKeyBid, Biddings);
                        MBiddingInfo mbi = new MBiddingInfo() { T = EType.AddTask, N=Biddings.Count };
                        AnalyticsManager.RecordEvnet(EnumEvnet.MobileAddBiddingTask,MyJson.SerializeObject(mbi));
                    }

                    //写文件夹
                    saveFolder(_bidding, keywordids);

                    // Success sets DialogResult, which callers of ShowDialog receive, and then
                    // closes.
                    this.Result.IsComplete = true;
                    this.DialogResult = true;
                    this.Close();
                }
            }
            catch (BidException ex)
            {
                MyLog.BiddingShenma.Print.Error("保存移动调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息");
            }
            catch (Exception ex)
            {
                // Exceptions that are not BidException, including the plain Exception thrown for
                // rank input in getBiddingRule, show the generic save-failure text instead of
                // their own message.
                MyLog.BiddingShenma.Print.Error("保存移动调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.SaveFail.GetAttachException().Message);
            }
        }

        /// <summary>
        /// Edit path: rewrites existing tasks in place with the template's schedule, mode, priority
        /// and a new rule carrying a fresh rule uuid. It updates them in one batch and rewrites the
        /// folder links of the updated keywords.
        /// </summary>
        private void SaveRuleOption()
        {
            try
            {
                RegionType rtype = ComboBox_RegionType.SelectedItem as RegionType;//获取地域类型
                MBidding _bidding = getBiddingRule(true);//获取当前调价规则 

                // Tasks are loaded by Keywordids, not by the passed-in bids. Only tasks in Time or
                // mobile once (逐词移动出价) mode are rewritten; other tasks are left as they are and get no folder
                // change.
                List<MBidding> bidding_list = BBidding.GetMBiddingByKeywordIds(aDBKeyBid, this.Keywordids);

                List<MBidding> Biddings = new List<MBidding>();
                List<string> keywordids = new List<string>();

                // PlanId 0 forces a plan fetch for the first task; later tasks reuse the plan
                // while CampaignId stays the same. If a lookup returns nothing, the previous plan
                // (or the empty one) is passed to SetRegion.
                VPlan tempPlan = new VPlan();
                tempPlan.PlanId = 0;
                Pro.Model.Shenma.MAccount acc = null;

                foreach (var biditem in bidding_list)
                {
                    if (biditem.Ways == EBiddingWays.Time || biditem.Ways == EBiddingWays.逐词移动出价)
                    {
                        if (tempPlan.PlanId != biditem.CampaignId || tempPlan.PlanId == 0)
                        {
                            List<VPlan> _planlist = BPlan.GetListByPlanId(new DBKey() { Key = biditem.AccountId.ToString(), Type = DBType.Shenma_Mobile }, new string[] { biditem.CampaignId.ToString() });
                            if (_planlist != null && _planlist.Count > 0)
                            {
                                tempPlan = _planlist[0];
                            }
                        }
                        // The account is reloaded on the first task and for any task whose account
                        // differs from the caller key's ID.
                        if (acc == null || aDBKey.Key != biditem.AccountId.ToString())
                        {
                            DBKey dbACC = new DBKey() { Key = biditem.AccountId.ToString(), Type = DBType.Shenma_Mobile };
                            acc = BAccount.GetMAccount(dbACC);
                        }

                        keywordids.Add(biditem.KeywordId.ToString());
                        // Edits clear IsRunAtOnce, whereas new tasks are created with it set. The
                        // prices, keyword data, account and BiddingPause stay as stored.
                        biditem.IsRunAtOnce = false;
                        biditem.EndDate = _bidding.EndDate;
                        biditem.OptHours = _bidding.OptHours;
                        biditem.StartDate = _bidding.StartDate;
                        biditem.IsEnableEstimate = _bidding.IsEnableEstimate;
                        biditem.UpdateTime = DateTime.Now;
                        biditem.Ways = _bidding.Ways;
                        biditem.Priority = _bidding.Priority;

                        // A new rule object with a new Rulesuuid replaces the task's rule. MinBid
                        // is copied as validated, without the 0.1 floor used when adding.
                        biditem.Rule = new MBiddingRules();
                        biditem.Rule.Biddinguuid = biditem.Biddinguuid;
                        biditem.Rule.Rulesuuid = MyTools.NewGuid();
                        biditem.Rule.AdRankBegin = _bidding.Rule.AdRankBegin;
                        biditem.Rule.AdRankEnd = _bidding.Rule.AdRankEnd;
                        biditem.Rule.BidStepSize = _bidding.Rule.BidStepSize;
                        biditem.Rule.CreateTime = DateTime.Now;
                        biditem.Rule.MaxBid = _bidding.Rule.MaxBid;
                        biditem.Rule.MinBid = _bidding.Rule.MinBid;
                        SetRegion(rtype, _bidding, tempPlan, acc, biditem);

                        biditem.Rule.RivalType = _bidding.Rule.RivalType;
                        biditem.Rule.RivalUrl = _bidding.Rule.RivalUrl;
                        biditem.Rule.ScheduleInterval = _bidding.Rule.ScheduleInterval;
                        biditem.Rule.SeoDomains = _bidding.Rule.SeoDomains;
                        biditem.Rule.SeoPosition = _bidding.Rule.SeoPosition;
                        biditem.Rule.SeoStrategy = _bidding.Rule.SeoStrategy;
                        biditem.Rule.Step = _bidding.Rule.Step;
                        biditem.Rule.Strategy = _bidding.Rule.Strategy;
                        biditem.Rule.Type = _bidding.Rule.Type;
                        biditem.Rule.UpdateTime = DateTime.Now;
                        biditem.Rule.VirtualHeight = _bidding.Rule.VirtualHeight;
                        biditem.Rule.VirtualHeightType = _bidding.Rule.VirtualHeightType;
                        biditem.Rule.RankType = _bidding.Rule.RankType;
                        Biddings.Add(biditem);
                    }
                }
                if (Biddings.Count > 0)
                {
                    // Only tasks in Time or 逐词移动出价 mode reach this update.
                    BBidding.Update(aDBKeyBid, Biddings);
                    MBiddingInfo mbi = new MBiddingInfo() { T = EType.AddTask, N = Biddings.Count };
                    AnalyticsManager.RecordEvnet(EnumEvnet.MobileUpdateBiddingTask, MyJson.SerializeObject(mbi));
                }
                // Folder links are written only for the updated tasks' keywords; with none,
                // saveFolder runs on an empty list.
                saveFolder(_bidding, keywordids);

                this.Result.IsComplete = true;
                this.DialogResult = true;
                this.Close();

            }
            catch (BidException ex)
            {
                MyLog.BiddingShenma.Print.Error("保存移动调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息");
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("保存移动调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.SaveFail.GetAttachException().Message);
            }
        }

        /// <summary>
        /// With no folder name, the links of the given keywords are deleted. Otherwise the folder
        /// is looked up by name and created for the template's account if missing. If that insert
        /// reports no rows, no links are written.
        /// </summary>
        private void saveFolder(MBidding _bidding, List<string> _keywordids)
        {
            if (string.IsNullOrEmpty(_bidding.FolderName))
            {
                BFolderRelation.Delete(this.aDBKeyBid, _keywordids);
                return;
            }
            //进度文件夹表里是否已经有Folderuuid了
            string _folderid = BFolder.GetFolderuuid(aDBKeyBid, _bidding.FolderName);
            if (string.IsNullOrEmpty(_folderid))//如果没有文件夹重新添加
            {
                _folderid = MyTools.NewGuid();
                MFolder mfolder = new MFolder();
                mfolder.Folderuuid = _folderid;
                mfolder.Serverid = DBKey.UserNameIndex;
                mfolder.Accountid = _bidding.AccountId;
                mfolder.Network = (long)DBType.Shenma_Mobile;
                mfolder.Pause = 0;
                mfolder.Name = _bidding.FolderName;
                mfolder.CreateTime = DateTime.Now;
                mfolder.UpdateTime = DateTime.Now;
                //先保存文件夹，如果保存失败那就不执行插入文件夹列表关系依据
                if (BFolder.Insert(this.aDBKeyBid, mfolder) <= 0)
                    _folderid = string.Empty;
            }

            //保存关系
            if (!string.IsNullOrEmpty(_folderid))
            {
                List<MFolderRelation> folderrelationlist = new List<MFolderRelation>();
                // One link per keyword ID, all pointing at the resolved folder uuid.
                foreach (string keywordid in _keywordids)
                {
                    MFolderRelation fr = new MFolderRelation();
                    fr.Folderuuid = MyTools.NewGuid();
                    fr.keywordid = MyConvert.ToLong(keywordid);
                    fr.Folderuuid = _folderid;
                    folderrelationlist.Add(fr);
                }
                BFolderRelation.Insert(this.aDBKeyBid, folderrelationlist);
                // For example, a task loaded from folder "A" and saved to "A" leaves IsFolderNew
                // false. Saving it to "B", or choosing any folder in add mode where loadfoldname
                // is empty, sets it true.
                if (loadfoldname.Equals(_bidding.FolderName))
                {
                    this.Result.IsFolderNew = false;
                }
                else
                {
                    this.Result.IsFolderNew = true;
                }
            }

        }
        #endregion

        #region 获取当前界面的规则
        //调价规则页到的组装和验证
        private MBidding getBiddingRule(bool isAddTask)
        {
            //规则类型
            MBiddingRules mrule = new MBiddingRules();
            // Assembles and validates the whole form into a template task. Max price, min price,
            // interval, virtual price and region are checked in that order, so the first failing
            // field decides the message. The target tab and rank inputs then fix the rule type and
            // rank range.
            int rankBeging = 0;
            int rankEnd = 0;

            #region 专用价格处理 Strategy VirtualHeight VirtualHeightType
            //策略类
            KeyValue v = this.ComboBox_Strategy.SelectedValue as KeyValue;

            // The selected KeyValue's Key is cast back to the strategy enum.
            var Strategy = (EBiddingRulesStrategy)v.Key;
            mrule.Strategy = Strategy;
            // The max is read before the min, and get_MaxPrice itself already validates the
            // minimum.
            double maxPrice = this.get_MaxPrice();
            mrule.MaxBid = maxPrice;
            double minPrice = this.get_MinPrice();
            mrule.MinBid = minPrice;
            mrule.ScheduleInterval = this.get_scheduleInterval();
            mrule.VirtualHeightType = 0;
            KeyValue vp = this.ComboBox_VitrualPriceType.SelectedValue as KeyValue;
            EVirtualType vp_v = (EVirtualType)vp.Key;
            double virtualHeight = this.get_VirtualPrice(vp_v);

            // VirtualHeightType stores the enum's integer. A percent is stored as a fraction and
            // then rounded to two decimals, e.g. 25 becomes 0.25, and 12.5 becomes 0.125 and then
            // 0.12.
            mrule.VirtualHeightType = (int)vp_v;
            switch (vp_v)
            {
                case EVirtualType.Price:
                    mrule.VirtualHeight = Convert.ToDouble(virtualHeight);
                    break;
                case EVirtualType.Percent:
                    mrule.VirtualHeight = Convert.ToDouble(virtualHeight) / 100.0;
                    break;
                case EVirtualType.NoSet:
                default:
                    mrule.VirtualHeight = 0;
                    break;
            }
            mrule.VirtualHeight = Math.Round(mrule.VirtualHeight, 2);
            //投放地区
            mrule.Region = this.get_bidRegion();
            // The selected tab's Tag holds the rule type number. On the head or bottom tab, the
            // range radio turns BidLeft into BidLeftMobile and BidRight into BidRightMobile.
            TabItem tabItem = this.TabControl_Target.SelectedItem as TabItem;
            var RulesType = (EBiddingRulesType)Pro.Common.MyConvert.ToInt(tabItem.Tag);
            if (RulesType == EBiddingRulesType.BidLeft && true == this.Radio_LeftSpacePostion.IsChecked)
                RulesType = EBiddingRulesType.BidLeftMobile;
            else if (RulesType == EBiddingRulesType.BidRight && true == this.Radio_RightSpacePostion.IsChecked)
                RulesType = EBiddingRulesType.BidRightMobile;

            // Fixed types read the rank from the chosen item's Tag, which must be at least 1, and
            // set begin equal to end. Range types parse both boxes and need begin of at least 1
            // and end strictly greater, e.g. 2 to 2 is rejected and 2 to 3 accepted. Only fixes
            // rank 1, and BidBase leaves both at 0.
            switch (RulesType)
            {
                case EBiddingRulesType.BidRight:
                    var rankright = 0;
                    var cbir = combobox_right_rank.SelectedItem as ComboBoxItem;
                    if (cbir != null)
                        rankright = Pro.Common.MyConvert.ToInt(cbir.Tag);
                    if (rankright <= 0)
                    {
                        throw new System.Exception("对不起,请选择排名");
                    }
                    rankBeging = rankright;
                    rankEnd = rankBeging;
                    break;
                case EBiddingRulesType.BidLeft:
                    var rank = 0;
                    var cbi = combobox_left_rank.SelectedItem as ComboBoxItem;
                    if (cbi != null)
                        rank = Pro.Common.MyConvert.ToInt(cbi.Tag);
                    if (rank <= 0)
                    {
                        throw new System.Exception("对不起,请选择排名");
                    }
                    rankBeging = rank;
                    rankEnd = rankBeging;
                    break;
                case EBiddingRulesType.BidLeftMobile:
                    var headbegin = 0;
                    if (!int.TryParse(textbox_left_rank_begin.Text.Trim(), out headbegin))
                    {
                        throw new System.Exception("对不起,头部开始排名格式错误");
                    }
                    if (headbegin <= 0)
                    {
                        throw new System.Exception("对不起,头部开始排名不能小于1");
                    }
                    int headend = 0;
                    if (!int.TryParse(textbox_left_rank_end.Text.Trim(), out headend))
                    {
                        throw new System.Exception("对不起,头部结束排名格式错误");
                    }
                    if (headend <= headbegin)
                    {
                        throw new System.Exception("对不起,头部开始排名不能小于开始排名");
                    }
                    rankBeging = headbegin;
                    rankEnd = headend;
                    break;
                case EBiddingRulesType.BidRightMobile:
                    var footbegin = 0;
                    if (!int.TryParse(textbox_right_rank_begin.Text.Trim(), out footbegin))
                    {
                        throw new System.Exception("对不起,底部开始排名格式错误");
                    }
                    if (footbegin <= 0)
                    {
                        throw new System.Exception("对不起,底部开始排名不能小于1");
                    }
                    int footend = 0;
                    if (!int.TryParse(textbox_right_rank_end.Text.Trim(), out footend))
                    {
                        throw new System.Exception("对不起,底部结束排名格式错误");
                    }
                    if (footend <= footbegin)
                    {
                        throw new System.Exception("对不起,底部开始排名不能小于开始排名");
                    }
                    rankBeging = footbegin;
                    rankEnd = footend;
                    break;
                case EBiddingRulesType.Only:
                    rankBeging = 1;
                    rankEnd = rankBeging;
                    break;
                case EBiddingRulesType.BidBase:
                    break;
            }
            mrule.Type = RulesType;                //调价规则类型
            mrule.AdRankBegin = rankBeging;
            mrule.AdRankEnd = rankEnd;
            //是否绝对排名
            switch (mrule.Type)
            {
                case EBiddingRulesType.BidLeft:
                case EBiddingRulesType.BidLeftMobile:
                    if (CheckBox_AbsoluteRank_Top.IsChecked == null || !CheckBox_AbsoluteRank_Top.IsChecked.Value)
                        mrule.RankType = (int)RankType.Find;
                    if (CheckBox_AbsoluteRank_Top.IsChecked != null && CheckBox_AbsoluteRank_Top.IsChecked.Value)
                        mrule.RankType = (int)RankType.Absolute;
                    break;
                case EBiddingRulesType.BidRight:
                case EBiddingRulesType.BidRightMobile:
                    if (CheckBox_AbsoluteRank_Bottom.IsChecked == null || !CheckBox_AbsoluteRank_Bottom.IsChecked.Value)
                        mrule.RankType = (int)RankType.Find;
                    else
                        mrule.RankType = (int)RankType.Absolute;
                    break;
                default:
                    mrule.RankType = (int)RankType.Absolute;
                    break;
            }
            #endregion

            MBidding _bidding = new MBidding();
            _bidding.Rule = mrule;
            _bidding.ClientID = LocalParaFactory.GetClientID();
            // Convert.ToInt64 needs a numeric caller key. For an account key, this is the account
            // ID that every new task receives.
            _bidding.AccountId = Convert.ToInt64(this.aDBKey.Key);
            _bidding.Keyword = string.Empty;

            //变量判断用于连续调价
            if (Radio_MobileLoop.IsChecked.Value)//设置连续调价的调价方式二
                _bidding.Ways = EBiddingWays.Time;
            else//设置连续调价的调价方式为一次调价
                _bidding.Ways = EBiddingWays.逐词移动出价;

            // A week schedule takes the control's dates and hours after the control's own
            // validation, and the end is stored one day later, e.g. end day D becomes D plus one.
            // Otherwise the task starts now, ends seven days later and has a null hour range,
            // which the edit load reads back as run-at-once.
            if (Radio_RunOnWeek.IsChecked.Value)
            {
                DTimeControl_SetRunOnWeek.GetDateTimeRange();
                DTimeControl_SetRunOnWeek.ValidDateFormat();   //有效性判断
                _bidding.StartDate = DTimeControl_SetRunOnWeek.StartDate;
                _bidding.EndDate = DTimeControl_SetRunOnWeek.EndDate.AddDays(1);
                _bidding.OptHours = DTimeControl_SetRunOnWeek.TimeRange;
            }
            else
            {
                _bidding.StartDate = DateTime.Now;
                _bidding.EndDate = DateTime.Now.AddDays(7d);
                _bidding.OptHours = null;
            }

            // Convert.ToInt32 rounds halves to even, so a slider value of 0.5 becomes 0 and -0.5
            // becomes 0.
            _bidding.IsEnableEstimate = (EEnableEstimate)Convert.ToInt32(MobileBiddingSpeedSlider.Value);
            _bidding.Priority = Convert.ToInt32(BiddingSpeedSlider_Priority.Value);

            // Both calls in this class pass true. AddRuleOption copies the resulting pause state
            // to new tasks; SaveRuleOption does not copy it.
            if (isAddTask)
                _bidding.BiddingPause = EBiddingPause.Start;
            else
                _bidding.BiddingPause = EBiddingPause.Stop;
            // A folder name is set only when the box is ticked and the combo text is non-blank.
            // Otherwise it keeps its default, and saveFolder removes the links when that is null
            // or empty.
            if (CheckBox_SaveFolder.IsChecked.Value && !string.IsNullOrEmpty(ComboBox_Folder.Text.Trim()))
                _bidding.FolderName = ComboBox_Folder.Text.Trim();
            return _bidding;
        }
        /// <summary>
        /// For the default type with a plan, regions come from the plan's JSON list, or from the
        /// account's list when the plan has none. No regions, or a first entry of "所有地域", gives
        /// "1000". Only the first collected name is turned into a code, and an unknown name also
        /// gives "1000". Any other case copies the form's region with RegionType 1.
        /// </summary>
        private void SetRegion(RegionType rtype, MBidding _bidding, VPlan tempPlan, Pro.Model.Shenma.MAccount acc, MBidding _m)
        {
            if (rtype.Type == 0 && tempPlan != null)
            {
                _m.Rule.RegionType = 0;
                List<string> Regions = MyJson.Deserialize<List<string>>(tempPlan.Regions);
                if ((Regions == null || Regions.Count == 0) && acc != null)
                {
                    Regions = MyJson.Deserialize<List<string>>(acc.Regions);
                }

                if (Regions == null || Regions.Count == 0 || Regions[0] == "所有地域")
                {
                    _m.Rule.Region = "1000";
                    return;
                }


                List<string> allregions = new List<string>();
                foreach (string r in Regions)
                {
                    if (r.Contains("-"))
                    {
                        // An entry with a dash contributes the text after its first dash, e.g.
                        // "X-Y" adds "Y". An entry without a dash adds the names of all cities
                        // found for it.
                        string region = r.Substring(r.IndexOf('-') + 1);
                        allregions.Add(region);
                    }
                    else
                    {
                        List<MRegionCodeItem> rci = RegionManagerV3.GetCityRegionsByName(r);
                        if (rci != null && rci.Count > 0)
                        {
                            foreach (MRegionCodeItem rcivalue in rci)
                                allregions.Add(rcivalue.areaname);
                        }
                    }
                }

                {
                    string GetRegionCode = string.Empty;
                    if(allregions.Count > 0)
                        GetRegionCode = RegionManagerV3.GetRegionCode(allregions[0]);
                    if (string.IsNullOrEmpty(GetRegionCode))
                        _m.Rule.Region = "1000";
                    else
                        _m.Rule.Region = GetRegionCode;
                    return;
                }
            }
            // Reached for Type 1, and for Type 0 when the plan argument is null; the form's region
            // is used, which is empty for Type 0.
            _m.Rule.RegionType = 1;
            _m.Rule.Region = _bidding.Rule.Region;
        }
        #endregion
        /// <summary>
        /// Item of the region type combo. Type 0 takes each task's region from its plan or account,
        /// Type 1 uses the province or city chosen in the form, and Text is displayed.
        /// </summary>
        private class RegionType
        {
            public int Type { get; set; }
            public string Text { get; set; }
        }


    }
}
