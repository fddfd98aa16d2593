/*
 * Runs a dialog in which the user sets one bidding rule for a set of keywords, either creating new
 * bidding tasks or rewriting the rules of existing ones. The constructor stores the caller's key,
 * keyword ids and tasks and wires the control handlers. The Loaded handler fills the folder,
 * strategy, virtual-price, interval and region boxes, and when a single task is edited it copies
 * that task's stored rule back into the controls. On confirm, getBiddingRule validates every
 * control and builds a template MBidding, which AddRuleOption copies onto one new task per keyword
 * and SaveRuleOption copies onto the existing tasks. Both run SetRegion per task and saveFolder
 * once, then report through Result. All task, rule and folder reads and writes go through the
 * fixed 倍赢 key in aDBKeyBid, while aDBKey (the caller's key) drives account grouping and plan
 * lookups.
 */
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.Analytics;
using Pro.API.Sogou;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Exceptions;
using Pro.Model.Analytics;
using Pro.Model.Bidding.Enum;
using Pro.ProBiddingAd.Sogou.Common;
using System.Windows.Input;
using Pro.API;
using Pro.Log;
using Pro.ProBiddingAd.Sogou.Editor.View;
using MRegionCodeItem = Jwsem.sogouapi.Common.MRegionCodeItem;
using MRegionProvinceItem = Jwsem.sogouapi.Common.MRegionProvinceItem;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    public partial class BiddingRule
    {
        /// <summary>
        /// Read by the caller after the dialog closes. The cancel buttons clear both flags, the
        /// confirm button sets IsComplete before saving, and saveFolder sets IsFolderNew when
        /// keywords are linked to a folder name other than the one loaded for the edited task.
        /// </summary>
        public BiddingRuleResult Result { get; set; }
        /// <summary>
        /// Chooses between creating tasks (AddRuleOption) and updating them (SaveRuleOption); on
        /// load it also picks whether the keyword count shows keyword ids or passed tasks.
        /// </summary>
        private bool isAdd = true;
        /// <summary>
        /// The caller's key. Its Type decides how keyword ids are grouped by account in
        /// InitLoadingRegions and whether AddRuleOption writes anything, and its Key is converted
        /// to the account id in getBiddingRule.
        /// </summary>
        private DBKey aDBKey = new DBKey();
        /// <summary>
        /// Keyword ids as strings; in add mode they are expanded through BKeyword.GetBiddingList,
        /// in edit mode the tasks to update are looked up by them.
        /// </summary>
        private List<string> Keywrodids = new List<string>();
        /// <summary>
        /// Province areacode to province-with-cities entry, filled by InitLoadingRegions and read
        /// by ComboBox_Region_SelectionChanged to fill the city box; it stays null until
        /// InitLoadingRegions has run.
        /// </summary>
        private Dictionary<string, MRegionProvinceItem> AllRegionDic ;
        /// <summary>
        /// The province items of AllRegionDic in key order, bound as the items of ComboBox_Region.
        /// </summary>
        private List<MRegionCodeItem> AllRegionList;
        /// <summary>
        /// Tasks passed by the caller. With one task in edit mode its stored rule is shown; with
        /// several, only their folder names are compared; for a 倍赢 key they also group keyword ids
        /// by account.
        /// </summary>
        private List<MBidding> abids = new List<MBidding>();
        /// <summary>
        /// Key used for every read and write of tasks, rules, folders and folder relations,
        /// independent of the caller's key type.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.倍赢 };
        //关联区域的数据类型（推广计划区域 或者定制区域）
        private List<RegionType> regionTypes = new List<RegionType>();
        /// <summary>
        /// Item type of ComboBox_RegionType. Type 0 keeps the plan's default region and Type 1 uses
        /// a chosen province or city; SetRegion stores the same number in Rule.RegionType.
        /// </summary>
        private class RegionType
        {
            public int Type { get; set; }
            public string Text { get; set; }
        }
        
        /// <summary>
        /// Only stores state and wires handlers; data loading waits for the Loaded event, so the
        /// folder, strategy and region boxes are still empty here.
        /// </summary>
        public BiddingRule(DBKey dbkey,List<string> keywrodids, List<MBidding> bids,bool isadd)
        {
            InitializeComponent();
            isAdd = isadd;
            aDBKey = dbkey;
            Keywrodids = keywrodids;
            abids = bids;
            Result = new BiddingRuleResult();
            Result.IsComplete = false;
            Result.IsFolderNew = false;
            if (!isadd)
            {
                Label_Title_Message.Content = "个调价关键词可以修改规则";
            }
            Loaded += BiddingRule_Loaded;
            Btn_Cancle.Click += Btn_Cancle_Click;
            Btn_Cancle2.Click += Btn_Cancle_Click;
            Btn_Sure.Click += Btn_Sure_Click;
            ComboBox_Folder.SelectionChanged += ComboBox_Folder_SelectionChanged;
            // One handler serves both Checked and Unchecked so the week time control and its label
            // follow the radio in both directions.
            Radio_Once.Checked += Radio_Once_Checked;
            Radio_Once.Unchecked += Radio_Once_Checked;
            // Set after the handler is attached, so a change of the radio here reaches
            // Radio_Once_Checked and initialises the week time control.
            Radio_Once.IsChecked = true;
            ComboBox_VitrualPriceType.SelectionChanged += ComboBox_VitrualPriceType_SelectionChanged;
            ComboBox_right_be.SelectionChanged += ComboBox_right_be_SelectionChanged;
            ComboBox_left_be.SelectionChanged += ComboBox_left_be_SelectionChanged;
            textbox_right_rank_begin.TextChanged += textbox_right_rank_TextChanged;
            textbox_right_rank_end.TextChanged += textbox_right_rank_TextChanged;
            textbox_left_rank_begin.TextChanged += textbox_left_rank_TextChanged;
            textbox_left_rank_end.TextChanged += textbox_left_rank_TextChanged;
            CheckBox_SaveFolder.Checked += CheckBox_SaveFolder_Checked;
        }

        /// <summary>
        /// Hides the warning, shown when the edited tasks sit in different folders, as soon as the
        /// user chooses to save them into one folder.
        /// </summary>
        private void CheckBox_SaveFolder_Checked(object sender, RoutedEventArgs e)
        {
            if (Label_Diff.Visibility == System.Windows.Visibility.Visible)
            {
                Label_Diff.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// 加载视图
        /// </summary>
        private void BiddingRule_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 1 is the 搜索控制 tab according to the mapping used below; the edit path may move
            // it to the tab matching the stored rule type.
            TabControl_Target.SelectedIndex = 1;
            if (isAdd)
            {
                // In add mode the count is of keyword ids; in edit mode it is of tasks passed in.
                Label_keyword_num.Content = Keywrodids.Count;
            }
            else {
                Label_keyword_num.Content = abids.Count;
            }
            // Both boxes must be filled before the edit branch below searches ComboBox_Strategy
            // and ComboBox_VitrualPriceType items and sets ComboBox_Folder.Text.
            InitLoadingFolder();
            InitLoadingComboBox();
            // The default option is always first; InitLoadingRegions appends a Type 1 option to
            // this same list only when the keywords share at least one province.
            regionTypes.Add(new RegionType { Text = "推广计划默认地域", Type = 0 });
            ComboBox_RegionType.ItemsSource = regionTypes;
            ComboBox_RegionType.DisplayMemberPath = "Text";
            ComboBox_RegionType.SelectedValuePath = "Type";
            ComboBox_RegionType.SelectedIndex = 0;
            // Attached after SelectedIndex is set to 0 so that initial selection does not run the
            // handler; the region boxes are hidden explicitly just below instead.
            ComboBox_RegionType.SelectionChanged += ComboBox_RegionType_SelectionChanged;

            ComboBox_Region.Visibility = System.Windows.Visibility.Hidden;
            ComboBox_RegionCity.Visibility = System.Windows.Visibility.Hidden;
            // The city panel stays visible only when RegionBiddingManager.isSmallAccount reports
            // true for "region_city"; get_bidRegion reads the city box only while this panel is
            // visible.
            if (aDBKey.Type == DBType.Account)
            {
                if (!RegionBiddingManager.isSmallAccount(Convert.ToInt64(aDBKey.Key), "region_city"))
                {
                    CityPanel.Visibility = System.Windows.Visibility.Hidden;
                }
            }

            // When region loading reports false, the dialog switches from myDockPanel2 to
            // myDockPanel1 and leaves Result incomplete.
            if (!InitLoadingRegions(abids))
            {
                Result.IsComplete = false;
                Result.IsFolderNew = false;
                myDockPanel1.Visibility = System.Windows.Visibility.Visible;
                myDockPanel2.Visibility = System.Windows.Visibility.Hidden;
            }
            // Editing exactly one task: the city check is repeated for the task's own account,
            // then the stored rule is copied into the controls.
            if (!isAdd && abids.Count == 1)
            {
                MBidding temp = abids[0];
                if (!RegionBiddingManager.isSmallAccount(Convert.ToInt64(temp.AccountId), "region_city"))
                {
                    CityPanel.Visibility = System.Windows.Visibility.Hidden;
                }
                // The rule is found by the task's Biddinguuid. When none is found, only the
                // estimate order, schedule and folder are restored from the task, and the strategy
                // and virtual-price boxes keep their first items.
                var rule = BBiddingRules.GetMBiddingRules(aDBKeyBid, temp.Biddinguuid);
                if (rule != null)
                {
                    // Ways picks the radio; the interval is written as text so a value not in the
                    // list still appears in ComboBox_Loop.
                    switch (temp.Ways)
                    {
                        case EBiddingWays.循环出价:
                            Radio_Loop.IsChecked = true;
                            ComboBox_Loop.Text = rule.ScheduleInterval.ToString();
                            break;
                        case EBiddingWays.调整一次:
                            Radio_Once.IsChecked = true;
                            break;
                    }
                    // Rule type to tab: 排名控制 0, 搜索控制 1, 侧栏控制 2, 首位首页_展示至搜索首条 3. getBiddingRule
                    // maps the selected tab back through its Tag.
                    switch (rule.Type)
                    {
                        case EBiddingRulesType.排名控制:
                            TabControl_Target.SelectedIndex = 0;
                            break;
                        case EBiddingRulesType.搜索控制_固定位置:
                        case EBiddingRulesType.搜索控制_浮动位置:
                            TabControl_Target.SelectedIndex = 1;
                            // Equal begin and end mean a fixed position, whose combo index is the
                            // rank minus one, e.g. rank 3 selects index 2. Otherwise the range is
                            // written into the text boxes, whose TextChanged handler then moves
                            // ComboBox_left_be to begin minus one when the span is exactly two.
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                Radio_LeftFixPostion.IsChecked = true;
                                combobox_left_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else {
                                ComboBox_left_be.SelectedIndex = 8;
                                Radio_LeftSpacePostion.IsChecked = true;
                                textbox_left_rank_begin.Text = rule.AdRankBegin.ToString();
                                textbox_left_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            break;
                        case EBiddingRulesType.侧栏控制_固定位置:
                        case EBiddingRulesType.侧栏控制_浮动位置:
                            TabControl_Target.SelectedIndex = 2;
                            // Same mapping for the right column, e.g. a stored range 4 to 4
                            // selects index 3 of combobox_right_rank.
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                Radio_RightFixPostion.IsChecked = true;
                                combobox_right_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else
                            {
                                ComboBox_right_be.SelectedIndex = 8;
                                Radio_RightSpacePostion.IsChecked = true;
                                textbox_right_rank_begin.Text = rule.AdRankBegin.ToString();
                                textbox_right_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            break;
                        case EBiddingRulesType.首位首页_展示至搜索首条:
                            TabControl_Target.SelectedIndex = 3;
                            break;
                    }

                    // Prices are shown with two decimals, the same precision get_MaxPrice and
                    // get_MinPrice round to on save.
                    MyTextBox_MaxPrice.Text = rule.MaxBid.ToString("f2");
                    MyTextBox_MinPrice.Text = rule.MinBid.ToString("f2");
                    // A region shorter than three characters is not matched against the lists. A
                    // code ending in "000" is matched against the province list. Otherwise the
                    // prefix plus "000" selects the province and the full code selects the city,
                    // e.g. "12034" gives "12000".
                    var city = rule.Region.Length >= 3 ? rule.Region.Substring(rule.Region.Length - 3) : null;
                    if (city == "000")
                    {
                        foreach (MRegionCodeItem ritem in ComboBox_Region.Items)
                        {
                            if (ritem.areacode == rule.Region)
                            {
                                ComboBox_Region.SelectedItem = ritem;
                                break;
                            }
                        }
                    }
                    else if (city != null)
                    {
                        string p = rule.Region.Substring(0, rule.Region.Length - 3) + "000";
                        foreach (MRegionCodeItem ritem in ComboBox_Region.Items)
                        {
                            if (ritem.areacode == p)
                            {
                                ComboBox_Region.SelectedItem = ritem;
                                break;
                            }
                        }
                        // The city list is filled by ComboBox_Region_SelectionChanged when the
                        // province is selected above, so the city can only be matched after that.
                        foreach (MRegionCodeItem ritem in ComboBox_RegionCity.Items)
                        {
                            if (ritem.areacode == rule.Region)
                            {
                                ComboBox_RegionCity.SelectedItem = ritem;
                                break;
                            }
                        }
                    }
                    // Stored RegionType 0 or 1 equals the index in regionTypes; any other value
                    // leaves the default selection.
                    if (rule.RegionType == 0)
                    {
                        ComboBox_RegionType.SelectedIndex = 0;
                    }
                    else if(rule.RegionType ==1)
                    {
                        ComboBox_RegionType.SelectedIndex = 1;
                    }
                } 
                // Each item's Key is cast back to the strategy enum; when nothing matches, or
                // there is no rule, the first strategy set by InitLoadingComboBox stays selected.
                foreach (KeyValue item in ComboBox_Strategy.Items)
                {
                    if (rule != null && (EBiddingRulesStrategy)item.Key == rule.Strategy)
                    {
                        ComboBox_Strategy.SelectedItem = item;
                        break;
                    }
                }
                // The estimate setting comes from the task, not the rule: 是 selects
                // Radio_OrderFirst, anything else Radio_PriceFirst.
                if (temp.IsEnableEstimate == Pro.Model.Bidding.Enum.EEnableEstimate.是)
                {
                    Radio_OrderFirst.IsChecked = true;
                }
                else
                {
                    Radio_PriceFirst.IsChecked = true;
                }
                // 比例虚高 is stored as a fraction and shown as a percentage, e.g. 0.15 becomes "15";
                // 固定虚高 is shown as the stored amount with two decimals.
                foreach (KeyValue temvalue in ComboBox_VitrualPriceType.Items)
                {
                    if (rule != null && (int)temvalue.Key == rule.VirtualHeightType)
                    {
                        ComboBox_VitrualPriceType.SelectedItem = temvalue;
                        if ((long)EVirtualType.固定虚高 == rule.VirtualHeightType)
                        {
                            TextBox_VitrualPriceValue.Text = rule.VirtualHeight.ToString("f2");
                        }
                        else if ((long)EVirtualType.比例虚高 == rule.VirtualHeightType)
                        {
                            TextBox_VitrualPriceValue.Text = (rule.VirtualHeight*100).ToString("f0");
                        }
                        break;
                    }
                }
                // A null OptHours is how getBiddingRule stores the run-now choice. The week
                // control is restored after the Ways radio above, so the reset done by
                // Radio_Once_Checked on that change does not overwrite these values.
                if (temp.OptHours == null)
                {
                    Radio_RunOnTime.IsChecked = true;
                }
                else
                {
                    Radio_RunOnWeek.IsChecked = true;
                    DTimeControl_SetRunOnWeek.SetDateTimeRange(temp.StartDate, temp.EndDate, temp.OptHours, Radio_Once.IsChecked.Value);
                }
                // Kept in loadfoldname so saveFolder can tell whether the user moved the keyword
                // to a different folder.
                string foldername = BFolderRelation.FolderName(aDBKeyBid, temp.KeywordId);
                if (!string.IsNullOrEmpty(foldername))
                {
                    CheckBox_SaveFolder.IsChecked = true;
                    ComboBox_Folder.Text = foldername;
                    loadfoldname = foldername;
                }
            }
            else if (!isAdd && abids.Count > 1)
            {
                MBidding first = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                string _foldername = BFolderRelation.FolderName(aDBKeyBid, first.KeywordId);
                for (int i = 1; i < abids.Count; i++)
                {
                    MBidding curr = BBidding.GetMBidding(aDBKeyBid, abids[i].Biddinguuid);
                    string curr_foldername = BFolderRelation.FolderName(aDBKeyBid, curr.KeywordId);
                    if (_foldername != curr_foldername)
	                {
                        Label_Diff.Visibility = System.Windows.Visibility.Visible;
                        break;
	                }
                }
            }
        }

        /// <summary>
        /// Type 1 shows the province and city boxes; Type 0 and any other value hide them, and
        /// get_bidRegion then returns no region.
        /// </summary>
        void ComboBox_RegionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RegionType rt = ComboBox_RegionType.SelectedItem as RegionType;
            switch (rt.Type)
            {
                case 0:
                default:
                    ComboBox_Region.Visibility = System.Windows.Visibility.Hidden;
                    ComboBox_RegionCity.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 1:
                    ComboBox_Region.Visibility = System.Windows.Visibility.Visible;
                    ComboBox_RegionCity.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// Folder name found for a single edited task; it stays empty in add mode and when several
        /// tasks are edited.
        /// </summary>
        string loadfoldname=string.Empty;
        /// <summary>
        /// 加载数据-文件夹下拉框
        /// </summary>
        private void InitLoadingFolder()
        {
            // The enum names give the paths "Folderuuid" and "Name", the MFolder properties also
            // set on the pseudo item below.
            ComboBox_Folder.SelectedValuePath = EFolder.Folderuuid.ToString();
            ComboBox_Folder.DisplayMemberPath = EFolder.Name.ToString();
            // Folders come from the 倍赢 store. When GetList returns null the box gets no items at
            // all, not even the new-folder entry.
            BFolder bll = new BFolder();
            List<MFolder> li = bll.GetList(aDBKeyBid);
            if (li != null)
            {
                MFolder mdefault = new MFolder();
                // The pseudo item is recognised by this id in ComboBox_Folder_SelectionChanged. If
                // it is the only item, selecting index 0 fires that handler, which clears the
                // selection again.
                mdefault.Folderuuid = "__newfolder";
                mdefault.Name = "新增调价文件夹";
                mdefault.IsNewFolder = true;
                li.Add(mdefault);
                ComboBox_Folder.ItemsSource = li;
                if (ComboBox_Folder.Items.Count > 0)
                {
                    ComboBox_Folder.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 加载显示策略与虚高值下拉框
        /// </summary>
        private void InitLoadingComboBox()
        {
            //策略
            List<KeyValue> strategys = new List<KeyValue>();
            // Each KeyValue holds the enum value as Key and its display text from
            // GetAttachBinderData; getBiddingRule casts Key back to EBiddingRulesStrategy.
            KeyValue v1 = new KeyValue() { Key = EBiddingRulesStrategy.固定出价, Value = EBiddingRulesStrategy.固定出价.GetAttachBinderData() };
            strategys.Add(v1);
            KeyValue v2 = new KeyValue() { Key = EBiddingRulesStrategy.排名锁定, Value = EBiddingRulesStrategy.排名锁定.GetAttachBinderData() };
            strategys.Add(v2);
            KeyValue v3 = new KeyValue() { Key = EBiddingRulesStrategy.排名区间, Value = EBiddingRulesStrategy.排名区间.GetAttachBinderData() };
            strategys.Add(v3);
            ComboBox_Strategy.ItemsSource = strategys;
            // No SelectedValuePath is set, so SelectedValue is the KeyValue item itself, which
            // getBiddingRule casts back; the SelectedIndex assignment that follows decides the
            // first selection.
            ComboBox_Strategy.SelectedValue = "Key";
            ComboBox_Strategy.DisplayMemberPath = "Value";
            ComboBox_Strategy.SelectedIndex = 0;
            
            //虚高价格
            List<KeyValue> listvalue = new List<KeyValue>();
            // The order None, 固定虚高, 比例虚高 must stay, because
            // ComboBox_VitrualPriceType_SelectionChanged reads the meaning from the index alone.
            KeyValue value = new KeyValue() { Key = EVirtualType.None, Value = EVirtualType.None.GetAttachBinderData() };
            listvalue.Add(value);
            KeyValue value2 = new KeyValue() { Key = EVirtualType.固定虚高, Value = EVirtualType.固定虚高.GetAttachBinderData() };
            listvalue.Add(value2);
            KeyValue value3 = new KeyValue() { Key = EVirtualType.比例虚高, Value = EVirtualType.比例虚高.GetAttachBinderData() };
            listvalue.Add(value3);

            ComboBox_VitrualPriceType.ItemsSource = listvalue;
            ComboBox_VitrualPriceType.SelectedValue = "Key";
            ComboBox_VitrualPriceType.DisplayMemberPath = "Value";
            ComboBox_VitrualPriceType.SelectedIndex = 0;

            //运行时间间隔
            ComboBox_Loop.Items.Add("120");
            // Intervals in minutes, all inside the 5 to 300 range that get_scheduleInterval
            // accepts; the 自定义 entry does not parse as an integer, so get_scheduleInterval throws
            // if it is left as the text.
            ComboBox_Loop.Items.Add("60");
            ComboBox_Loop.Items.Add("30");
            ComboBox_Loop.Items.Add("15");
            ComboBox_Loop.Items.Add("10");
            ComboBox_Loop.Items.Add("5");
            ComboBox_Loop.Items.Add("自定义");
            // Index 2 is "30", the same value get_scheduleInterval returns when loop mode is off.
            ComboBox_Loop.SelectedIndex = 2;
        }

        /// <summary>
        /// 数据加载-加载推广计划根据账户分
        /// </summary>
        private bool InitLoadingRegions(List<MBidding> bids)
        {
            // Both region boxes display areaname and take areacode as value; get_bidRegion reads
            // areacode from the selected item.
            ComboBox_Region.SelectedValuePath = "areacode";
            ComboBox_Region.DisplayMemberPath = "areaname";

            ComboBox_RegionCity.SelectedValuePath = "areacode";
            ComboBox_RegionCity.DisplayMemberPath = "areaname";

            // Attached before ItemsSource is set below, so selecting the first province
            // immediately fills the city box for it.
            ComboBox_Region.SelectionChanged += ComboBox_Region_SelectionChanged;
     
            Dictionary<long, List<string>> dickeywordsByaccountid = new Dictionary<long, List<string>>();
            switch (aDBKey.Type)
            {
                case DBType.Account:
                    // For an account key all keyword ids belong to the single account in aDBKey. For 倍赢
                    // the tasks are grouped by their own AccountId.
                    dickeywordsByaccountid[MyConvert.ToLong(aDBKey.Key)] = Keywrodids;
                    break;
                // Tasks are grouped by their own account, e.g. tasks (account 1, keyword 10), (1,
                // 11), (2, 12) give {1: ["10","11"], 2: ["12"]}. Any other key type passes an
                // empty dictionary.
                case DBType.倍赢:
                    foreach (MBidding item in bids)
                    {
                        if (dickeywordsByaccountid.ContainsKey(item.AccountId))
                        {
                            dickeywordsByaccountid[item.AccountId].Add(item.KeywordId.ToString());
                        }
                        else
                        {
                            dickeywordsByaccountid[item.AccountId] = new List<string>() { item.KeywordId.ToString() };
                        }
                    }
                    break;
                default:
                    break;
            }

             // The result is keyed by province areacode; only its province items go into the
             // province box, the city items are taken from it on selection.
             AllRegionDic = BiddingGetPlanRegions.GetRegionsByKeywordid(dickeywordsByaccountid);
             AllRegionList = new List<MRegionCodeItem>();
             foreach (string key in AllRegionDic.Keys)
             {
                 AllRegionList.Add(AllRegionDic[key].ProvinceItem);
             }
             // Without a common province only the default-region option exists and ComboBox_Region
             // stays unbound; this method returns true on both paths.
             if (AllRegionList.Count >0)
             {
                 regionTypes.Add(new RegionType { Text = "指定地域", Type = 1 });   
             }
             else
             {
                 return true;
             }
             ComboBox_Region.ItemsSource = AllRegionList;
             ComboBox_Region.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Rebinds the city box each time the province changes, so a city from a previous province
        /// is never left selected.
        /// </summary>
        private void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MRegionCodeItem item = ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (item == null)
            {
                return;
            }
            if (!AllRegionDic.ContainsKey(item.areacode))
            {
                return;
            }
            if (AllRegionDic[item.areacode].CityItems.Count > 0)
            {
                ComboBox_RegionCity.IsEnabled = true;
                ComboBox_RegionCity.ItemsSource =AllRegionDic[item.areacode].CityItems;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                // A province without cities gets a single disabled "无" entry that carries a
                // display name but no areacode.
                ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem { areaname = "无" } };
                ComboBox_RegionCity.IsEnabled = false;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Serves both cancel buttons; DialogResult is not set, so the caller sees the dialog
        /// closed without confirmation.
        /// </summary>
        private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            Result.IsComplete = false;
            Result.IsFolderNew = false;
            Close();
        }

        /// <summary>
        /// IsComplete is set before saving. The save methods close the dialog themselves on
        /// success, and on a validation or other error they show a message and keep it open.
        /// </summary>
        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            Result.IsComplete = true;
            Result.IsFolderNew = false;
            if (isAdd)
            {
                AddRuleOption();
            }
            else
            {
                SaveRuleOption();
            }
        }
        /// <summary>
        /// 保存规则
        /// </summary>
        private void AddRuleOption()
        {
           // Tasks are created only for account keys (the keyword page's tree keys). Any other key returns without writing and
           // leaves the dialog open.
           try
            {
                // Checked before validation, so with a non-account key nothing is validated
                // either.
                if (aDBKey.Type != DBType.Account)
                {
                    return;
                }
                // Validation runs before any database work; a BidException from it goes to the
                // first catch and shows its own message.
                MBidding temp = getBiddingRule(true);
                RegionType rt = ComboBox_RegionType.SelectedItem as RegionType;
                List<VKeyWord> metailist = BKeyword.GetBiddingList(aDBKey, Keywrodids);
                List<MBidding> li = new List<MBidding>();
                List<string> kidlist = new List<string>();
                //虚拟plan
                VPlan Fakeplan = new VPlan();
                Fakeplan.Planuuid = string.Empty;
                MAccount Fakeaccount = null;
                foreach (var item in metailist)
                {
                    // Rows whose Planuuid equals the cached one reuse it; otherwise the plan is
                    // looked up by PlanID under the caller's account key.
                    if (Fakeplan.Planuuid != item.Planuuid || string.IsNullOrEmpty(Fakeplan.Planuuid))
                    {
                        var plans = BPlan.GetListByPlanId(aDBKey, new string[]{item.PlanID.ToString()});
                        if (plans != null && plans.Count > 0)
                        {
                            Fakeplan = plans[0];
                        }
                    }
                    // Because aDBKey is an account key here, rows of that account reuse the first
                    // lookup, and a row of another account fetches its account again.
                    if (Fakeaccount == null || aDBKey.Key != item.AccountID.ToString())//如果账户不存在或者账户与调价关键词账户账户不相等，重新获取账户信息
                    {
                        DBKey key = new DBKey() { Key = item.AccountID.ToString(), Type = DBType.Account };
                        Fakeaccount = BAccount.GetMAccount(key);
                    }
                    kidlist.Add(item.KeyWordID.ToString());
                    var tt = new MBidding();
                    tt.IsRunAtOnce = true;
                    tt.Biddinguuid = MyTools.NewGuid();
                    tt.AccountId = temp.AccountId;
                    tt.AdGroupId = item.GroupID;
                    tt.AdGroupName = item.VGroupName;
                    tt.BiddingPause = temp.BiddingPause;
                    tt.BiddingStatus = temp.BiddingStatus;
                    tt.Campaign = item.VPlanName;
                    tt.CampaignId = item.PlanID;
                    tt.ClientID = temp.ClientID;
                    tt.IsEnableEstimate = temp.IsEnableEstimate;
                    tt.CreateTime = DateTime.Now;
                    // The starting price is PriceBackup when positive, else the group price, and
                    // the same value is kept as InitPrice.
                    if (item.PriceBackup > 0)
                    {
                        tt.CurrentPrice = item.PriceBackup;
                    }
                    else {
                        tt.CurrentPrice = item.GroupPrice;
                    }
                    tt.InitPrice = tt.CurrentPrice;
                    tt.EndDate = temp.EndDate;
                    tt.Keyword = item.KeyWord;
                    tt.KeywordId = item.KeyWordID;
                    tt.KeywordPause = MyConvert.ToBool((int)item.PauseBackup);
                    tt.KeywordStatus = (int)item.OnlineStatus;
                    tt.MatchType = (int)item.MatchTypeBackup;
                    tt.Network = DBType.Account;
                    tt.OptHours = temp.OptHours;
                    tt.Priority = temp.Priority;
                    tt.QualityScope = item.Quality.ToInt();
                    tt.Region = item.Regions;
                    tt.ServiceId = DBKey.UserNameIndex;
                    tt.StartDate = temp.StartDate;
                    tt.UpdateTime=DateTime.Now;
                    tt.Visiturl = item.Url;
                    tt.Ways = temp.Ways;
                    tt.PriceRatio = item.VPriceRate;
                    tt.MobilePrice = item.VMobilePrice;
                    tt.InitMobilePrice = tt.MobilePrice;
                    // Each task gets its own rule with a new Rulesuuid, linked back by
                    // Biddinguuid. The fields come from the template except Region and RegionType,
                    // which SetRegion derives per task from its plan or account.
                    tt.Rule = new MBiddingRules();
                   
                    tt.Rule.Biddinguuid = tt.Biddinguuid;
                    tt.Rule.Rulesuuid = MyTools.NewGuid();
                    tt.Rule.AdRankBegin = temp.Rule.AdRankBegin;
                    tt.Rule.AdRankEnd = temp.Rule.AdRankEnd;
                    tt.Rule.BidStepSize = temp.Rule.BidStepSize;
                    tt.Rule.CreateTime=DateTime.Now;
                    tt.Rule.MaxBid = temp.Rule.MaxBid;
                    tt.Rule.MinBid = temp.Rule.MinBid;
                    SetRegion(rt, temp, Fakeplan, Fakeaccount, tt);
                    tt.Rule.RivalType = temp.Rule.RivalType;
                    tt.Rule.RivalUrl = temp.Rule.RivalUrl;
                    tt.Rule.ScheduleInterval = temp.Rule.ScheduleInterval;
                    tt.Rule.SeoDomains = temp.Rule.SeoDomains;
                    tt.Rule.SeoPosition = temp.Rule.SeoPosition;
                    tt.Rule.SeoStrategy = temp.Rule.SeoStrategy;
                    tt.Rule.Step = temp.Rule.Step;
                    tt.Rule.Strategy = temp.Rule.Strategy;
                    tt.Rule.Type = temp.Rule.Type;
                    tt.Rule.UpdateTime=DateTime.Now;
                    tt.Rule.VirtualHeight = temp.Rule.VirtualHeight;
                    tt.Rule.VirtualHeightType = temp.Rule.VirtualHeightType;
                    // Records the keyword id to task id pair before the batch is written below.
                    BiddinguuidManager.DicAdd(tt.KeywordId.ToString(), tt.Biddinguuid);
                    li.Add(tt);
                }
                // Insert and the analytics event happen only when at least one row was built;
                // saveFolder still runs with the collected keyword ids, which may be none.
                if (li.Count > 0)
                {
                    BBidding.Insert(aDBKeyBid, li);
                    MBiddingInfo analytics = new MBiddingInfo() { T = EType.通过插件设置调价关键词, N = li.Count };
                    AnalyticsManager.RecordEvnet(EnumEvnet.SogouService_Bidding_AddBiddingWithRule, MyJson.SerializeObject(analytics));
                }
                saveFolder(temp, kidlist);
                Result.IsComplete = true;
                DialogResult = true;
                Close(); 
            }
            catch (BidException ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.保存调价规则失败.GetAttachException().Message);
            }
        }

        /// <summary>
        /// Fills _m.Rule.Region and RegionType. With Type 0 the first code of the plan's bracketed
        /// list is used, else the account's list, else "1000"; a list whose first code is "1" also
        /// gives "1000". With Type 1 the template region from get_bidRegion is copied. E.g. plan
        /// "[12000,13000]" gives "12000", plan "[1]" gives "1000", plan "[]" falls through to the
        /// account.
        /// </summary>
        private void SetRegion(RegionType rtype, MBidding _bidding,VPlan tempPlan,MAccount acc, MBidding _m)
        {
            if (rtype.Type == 0 && tempPlan != null)
            {
                //默认地域
                _m.Rule.RegionType = 0;
                string[] Regions = null;
                if (tempPlan.Regions != "[]" && !string.IsNullOrEmpty(tempPlan.Regions))
                {
                    // Trimming the brackets and splitting on commas turns "[12000,13000]" into
                    // "12000" and "13000"; only the first element is used.
                    string r1 = tempPlan.Regions.Trim('[');
                    string r2 = r1.Trim(']');
                    Regions = r2.Split(',');
                }
                if (Regions != null && Regions.Length > 0)
                {
                    if (Regions[0] != "1")
                    {
                        _m.Rule.Region = Regions[0];
                    }
                    else
                    {
                        _m.Rule.Region = "1000";
                    }
                }
                else 
                {
                    if (!string.IsNullOrEmpty(acc.Regions))
                    {
                        string r1 = acc.Regions.Trim('[');
                        string r2 = r1.Trim(']');
                        Regions = r2.Split(',');
                        if (Regions != null && Regions.Length > 0)
                        {
                            if (Regions[0] != "1")
                            {
                                _m.Rule.Region = Regions[0];
                            }
                            else
                            {
                                _m.Rule.Region = "1000";
                            }
                        }
                    }
                    else
                    {
                        _m.Rule.Region = "1000";
                    }
                }
            }
            else
            {
                //指定地域
                _m.Rule.RegionType = 1;
                _m.Rule.Region = _bidding.Rule.Region;
            }
            // Any region that int.TryParse rejects, e.g. a code too long for an int, is replaced
            // by "1000" at the end.
            int ryy = 0;
            if (!int.TryParse(_m.Rule.Region, out ryy))
            {
                _m.Rule.Region = "1000";
            }
        }

        /// <summary>
        /// 信息合法性校验
        /// </summary>
        private MBidding getBiddingRule(bool isAddTask)
        {
            // Builds the template task that both save paths copy from. Checks run in a fixed order
            // and the first failing one throws a BidException whose message the caller shows, so
            // nothing is written after a failed check.
            MBiddingRules rule = new MBiddingRules();
            int adRankBegin = 0;
            int adRankEnd = 0;
            // SelectedValue is the KeyValue item itself because no SelectedValuePath is set.
            KeyValue sgy = ComboBox_Strategy.SelectedValue as KeyValue;
            rule.Strategy = (EBiddingRulesStrategy)sgy.Key;

            //最大价格与最小价格校验
            double maxprice = get_MaxPrice();
            rule.MaxBid = maxprice;
            double minprice = get_MinPrice();
            rule.MinBid = minprice;

            rule.ScheduleInterval = get_scheduleInterval();

            //虚高标志及虚高数值
            rule.VirtualHeightType = 0;
            KeyValue VirtualTypevalue = ComboBox_VitrualPriceType.SelectedValue as KeyValue;
            EVirtualType VirtualType = (EVirtualType)VirtualTypevalue.Key;
            double VitrulValue = get_VirtualPrice(VirtualType);
            rule.VirtualHeightType = (long)VirtualType;
            // 固定虚高 keeps the entered amount; 比例虚高 turns a percentage into a fraction, e.g. 12.345
            // becomes 0.12345 and, after rounding below, 0.12.
            switch (VirtualType)
            {
                case EVirtualType.固定虚高:
                    rule.VirtualHeight = Convert.ToDouble(VitrulValue);
                    break;
                case EVirtualType.比例虚高:
                    rule.VirtualHeight = Convert.ToDouble(VitrulValue) / 100.0;
                    break;
                case EVirtualType.None:
                default:
                    rule.VirtualHeight = 0.0;
                    break;
            }
            rule.VirtualHeight = Math.Round(rule.VirtualHeight, 2);


            //采集地域
            rule.Region = get_bidRegion();

            //调整类型
            TabItem item = TabControl_Target.SelectedItem as TabItem;
            // Each tab's Tag holds the rule type; the search and side tabs hold the fixed-position
            // types, upgraded to the 浮动位置 variants when their range radio is checked.
            EBiddingRulesType type = (EBiddingRulesType)item.Tag.ToInt();
            if (type == EBiddingRulesType.搜索控制_固定位置)
            {
                if (Radio_LeftSpacePostion.IsChecked == true)
                {
                    type = EBiddingRulesType.搜索控制_浮动位置;
                }
            }
            if (type == EBiddingRulesType.侧栏控制_固定位置)
            {
                if (Radio_RightSpacePostion.IsChecked == true)
                {
                    type = EBiddingRulesType.侧栏控制_浮动位置;
                }
            }
            // Fixed types take the rank from the selected item's Tag, which must be positive, as
            // both begin and end. Floating types need begin of at least 1 and end above begin,
            // e.g. 2 to 5 is accepted and 3 to 3 rejected. 首位首页_展示至搜索首条 is always 1 to 1, and 排名控制
            // leaves 0 to 0.
            switch (type)
            {
                case EBiddingRulesType.侧栏控制_固定位置:
                    int right_fixRank = 0;
                    ComboBoxItem r_fixr = combobox_right_rank.SelectedItem as ComboBoxItem;
                    if (r_fixr != null)
                    {
                        right_fixRank = (r_fixr.Tag).ToInt();
                    }
                    if (right_fixRank <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    adRankBegin = right_fixRank;
                    adRankEnd = adRankBegin;
                    break;
                case EBiddingRulesType.侧栏控制_浮动位置:
                    int right_begin = 0;
                    int right_end = 0;
                    if (int.TryParse((textbox_right_rank_begin.Text).Trim(), out right_begin) == false)
                    {
                        throw new BidException("对不起,右侧开始排名格式错误");
                    }
                    if (right_begin <= 0)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于1");
                    }
                    if (int.TryParse((textbox_right_rank_end.Text).Trim(), out right_end) == false)
                    {
                        throw new BidException("对不起,右侧结束排名格式错误");
                    }
                    if (right_end <= right_begin)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于结束排名");
                    }
                    adRankBegin = right_begin;
                    adRankEnd = right_end;
                   
                    break;
                case EBiddingRulesType.搜索控制_固定位置:
                    int left_fixRank = 0;
                    ComboBoxItem l_fixr = combobox_left_rank.SelectedItem as ComboBoxItem;
                    if (l_fixr != null)
                    {
                        left_fixRank = (l_fixr.Tag).ToInt();
                    }
                    if (left_fixRank <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    adRankBegin = left_fixRank;
                    adRankEnd = adRankBegin;
                  
                    break;
                case EBiddingRulesType.搜索控制_浮动位置:
                    int left_begin = 0;
                    int left_end = 0;
                    if (int.TryParse((textbox_left_rank_begin.Text).Trim(), out left_begin) == false)
                    {
                        throw new BidException("对不起,左侧开始排名格式错误");
                    }
                    if (left_begin <= 0)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于1");
                    }
                    if (int.TryParse((textbox_left_rank_end.Text).Trim(), out left_end) == false)
                    {
                        throw new BidException("对不起,左侧结束排名格式错误");
                    }
                    if (left_end <= left_begin)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于结束排名");
                    }
                    adRankBegin = left_begin;
                    adRankEnd = left_end;
                    break;
                case EBiddingRulesType.首位首页_展示至搜索首条:
                    adRankBegin =1;
                    adRankEnd =adRankBegin ;
                    break;
                case EBiddingRulesType.排名控制:
                default:
                    break;
            }
            //排名范围
            rule.Type = type;
            rule.AdRankBegin = adRankBegin;
            rule.AdRankEnd = adRankEnd;

            //调整方式
            MBidding m = new MBidding();
            m.Rule = rule;
            m.ClientID = LocalParaFactory.GetClientID();
            // The account comes from the caller's key; AddRuleOption copies it onto every new
            // task.
            m.AccountId = Convert.ToInt64(aDBKey.Key);
            m.Keyword = string.Empty;
            if (Radio_Loop.IsChecked == true)
            {
                m.Ways = EBiddingWays.循环出价;
            }
            else
            {
                m.Ways = EBiddingWays.调整一次;
            }

            // The week schedule is read and checked by the time control first; the end date is
            // stored one day later, e.g. an end day D is kept as D+1. Without it the task runs
            // from now for seven days with OptHours null, which the load path treats as
            // run-on-time.
            if (Radio_RunOnWeek.IsChecked == true)
            {
                DTimeControl_SetRunOnWeek.GetDateTimeRange();
                DTimeControl_SetRunOnWeek.ValidDateFormat();
                m.StartDate = DTimeControl_SetRunOnWeek.StartDate;
                m.EndDate = DTimeControl_SetRunOnWeek.EndDate.AddDays(1);
                m.OptHours = DTimeControl_SetRunOnWeek.TimeRange;
            }
            else
            {
                m.StartDate = DateTime.Now;
                m.EndDate = DateTime.Now.AddDays(7);
                m.OptHours = null;
            }
            //调价顺序
            if (Radio_OrderFirst.IsChecked == true)
            {
                m.IsEnableEstimate = Pro.Model.Bidding.Enum.EEnableEstimate.是;
            }
            else
            {
                m.IsEnableEstimate = Pro.Model.Bidding.Enum.EEnableEstimate.否;
            }
            // True gives 恢复任务 and false 暂停任务; SaveRuleOption does not copy this field, so edited
            // tasks keep their own pause state.
            if (isAddTask)
            {
                m.BiddingPause = EBiddingPause.恢复任务;
            }
            else
            {
                m.BiddingPause = EBiddingPause.暂停任务;
            }
            // A folder name is set only when the checkbox is on and the text is not blank;
            // otherwise saveFolder's empty check removes the keywords' folder links.
            if (CheckBox_SaveFolder.IsChecked.Value && !string.IsNullOrEmpty(ComboBox_Folder.Text.Trim()))
            {

                m.FolderName = ComboBox_Folder.Text.Trim();
            }
            return m;
        }

        /// <summary>
        /// 最高价格输入框信息校验
        /// </summary>
        private double get_MaxPrice()
        {
            // Parses the maximum, keeps it within 0.01 to 999.99 and not below the validated
            // minimum, then rounds it to two places.
            double maxprice = 0.0;
            if (!double.TryParse(MyTextBox_MaxPrice.Text.Trim(), out maxprice))
            {
                throw new BidException("最高出价输入不正确");
            }
            if (maxprice > 999.99 || maxprice < 0.01)
            {
                throw new BidException("最高出价超出0.01~999.99正常范围");
            }
            if (maxprice < get_MinPrice())
            {
                throw new BidException("最高出价不能小于 " + get_MinPrice().ToString("f2"));
            }
            maxprice = Math.Round(maxprice, 2);
            return maxprice;
        }

        /// <summary>
        /// 最小价格输入框信息校验
        /// </summary>
        private double get_MinPrice()
        {
            // Same range as the maximum, e.g. "0.005" is rejected and "1.234" becomes 1.23.
            double minprice = 0.1;
            if (!double.TryParse(MyTextBox_MinPrice.Text.Trim(), out minprice))
            {
                throw new BidException("最小价格输入不正确");
            }
            if (minprice > 999.99 || minprice < 0.01)
            {
                throw new BidException("最小出价超出 0.01~999.99 正常范围");
            }
            minprice = Math.Round(minprice, 2);
            return minprice;
        }

        /// <summary>
        /// 运行间隔输入框信息校验
        /// </summary>
        private int get_scheduleInterval()
        {
            // Returns 30 without reading the box when loop mode is off, so run-once tasks still
            // store 30.
            int scheduleInterval = 30;
            if (!Radio_Loop.IsChecked.Value)
            {
                return scheduleInterval;
            }
            if (int.TryParse((ComboBox_Loop.Text).Trim(), out scheduleInterval) == false)
            {
                throw new BidException("运行间隔输入不正确");
            }
            // Minutes from 5 to 300 are accepted, e.g. "2" and "301" fail and "120" passes.
            if (scheduleInterval > 300 || scheduleInterval < 5)
            {
                throw new BidException("运行间隔超出正常范围5~300分钟");
            }
            return scheduleInterval;
        }

        /// <summary>
        /// 虚高价格输入框信息校验
        /// </summary>
        private double get_VirtualPrice(EVirtualType VirtualType)
        {
            // For None the text is not read and 0 is returned. 固定虚高 accepts amounts above 0 up to
            // 100; 比例虚高 accepts percentages above 1 up to 100, e.g. 1 fails and 1.5 passes.
            string strVitrulValue = TextBox_VitrualPriceValue.Text.Trim();
            double VitrulValue = 0.0;
            if (VirtualType == EVirtualType.None)
            {
                return VitrulValue;
            } 
            if (!double.TryParse(strVitrulValue.Trim(), out VitrulValue))
            {
                throw new BidException("虚高价格输入不正确");
            }
            if (VirtualType == EVirtualType.固定虚高)
            {
                if (VitrulValue > 100)
                {
                    throw new BidException("固定虚高价格不能大于100元");
                }
                else if (VitrulValue <= 0)
                {
                    throw new BidException("固定虚高价格必须在0元以上");
                }
            }
            if (VirtualType == EVirtualType.比例虚高)
            {
                if (VitrulValue > 100)
                {
                    throw new BidException("比例虚高不能大于100%");
                }
                else if (VitrulValue <= 1)
                {
                    throw new BidException("比例虚高必须在1%以上");
                }
            }
            return VitrulValue;
        }

        /// <summary>
        /// 采样地域信息校验
        /// </summary>
        private string get_bidRegion()
        {
            // Type 0 returns an empty region that SetRegion later replaces per task; Type 1, or no
            // selection at all, requires a province.
            RegionType rttype = ComboBox_RegionType.SelectedItem as RegionType;
            if (rttype != null && rttype.Type == 0)
            {
                //默认地域
                return string.Empty;
            }
            else
            {
                //指定地域
                if (ComboBox_Region.SelectedItem == null || ComboBox_Region.Text == string.Empty)
                {
                    throw new BidException("对不起，采样地域不能为空，请重新选择或分计划添加关键词！当前选择关键词没有共同的投放地区！");
                }           
                //当城市下拉没有数据时获取省级地域
                MRegionCodeItem region = null;
                // The city is preferred while its box is shown. The "无" placeholder has no
                // areacode, so it falls back to the province.
                if (CityPanel.Visibility == System.Windows.Visibility.Visible && ComboBox_RegionCity.Items.Count > 0)
                {
                    region = ComboBox_RegionCity.SelectedItem as MRegionCodeItem;
                }
                if (region == null || string.IsNullOrEmpty(region.areacode))
                {
                    region = ComboBox_Region.SelectedItem as MRegionCodeItem;
                }
                if (region == null)
                {
                    new BidException("采样地域获取失败！");
                }
                return region.areacode;
            }
        }

        /// <summary>
        /// An empty folder name removes the folder links of the given keywords. Otherwise the
        /// folder is looked up by name or created, each keyword is linked to it, and IsFolderNew
        /// records whether the name differs from loadfoldname. In add mode loadfoldname is empty,
        /// so any folder name sets IsFolderNew true.
        /// </summary>
        private void saveFolder(MBidding _bidding, List<string> _keywordids)
        {
            if (string.IsNullOrEmpty(_bidding.FolderName))
            {
                BFolderRelation.Delete(aDBKeyBid, _keywordids);
            }
            else
            {
                // A name with no folder creates one under the template's account; when Insert
                // reports no row the id is cleared and no links are written.
                string foldeuuid = BFolder.GetFolderuuid(aDBKeyBid, _bidding.FolderName);
                if (string.IsNullOrEmpty(foldeuuid))
                {
                   foldeuuid= MyTools.NewGuid();
                    MFolder folder = new MFolder();
                    folder.Folderuuid = foldeuuid;
                    folder.Serverid = DBKey.UserNameIndex;
                    folder.Accountid = _bidding.AccountId;
                    folder.Network = (long)DBType.Account;
                    folder.Pause = 0;
                    folder.Name = _bidding.FolderName;
                    folder.CreateTime = DateTime.Now;
                    folder.UpdateTime = DateTime.Now;
                    int b = BFolder.Insert(aDBKeyBid, folder);
                    if (b <= 0)
                    {
                        foldeuuid = string.Empty;
                    }
                }
                if (!string.IsNullOrEmpty(foldeuuid))
                {
                    List<MFolderRelation> l2 = new List<MFolderRelation>();
                    foreach (string keyword in _keywordids)
                    {
                        MFolderRelation mf = new MFolderRelation();
                        mf.keywordid = keyword.ToLong();
                        mf.Folderuuid = foldeuuid;
                        l2.Add(mf);
                    }
                    BFolderRelation.Insert(aDBKeyBid, l2);

                    // E.g. a task loaded in folder "A" and saved to "A" gives false, saved to "B"
                    // gives true.
                    if (loadfoldname.Equals(_bidding.FolderName))
                    {
                        Result.IsFolderNew = false;
                    }
                    else
                    {
                        Result.IsFolderNew =true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates existing tasks found again by the keyword ids passed in, not the abids list.
        /// Only tasks whose Ways is 循环出价 or 调整一次 are changed, and only their keyword ids reach
        /// saveFolder.
        /// </summary>
        private void SaveRuleOption()
        {
            try
            {
                RegionType rt = ComboBox_RegionType.SelectedItem as RegionType;
                MBidding temp = getBiddingRule(true);
                List<MBidding> li = BBidding.GetMBiddingByKeywordIds(aDBKeyBid, Keywrodids);
                List<MBidding> list = new List<MBidding>();
                List<string> kidlist = new List<string>();
                VPlan Fakeplan = new VPlan();
                Fakeplan.PlanId = 0;
                MAccount Fakeaccount = null;
                foreach (var item in li)
                {
                    if (item.Ways == EBiddingWays.循环出价 || item.Ways == EBiddingWays.调整一次)
                    {
                        // Plan cache keyed by CampaignId; the lookup uses an account key built
                        // from each task's own AccountId.
                        if (Fakeplan.PlanId != item.CampaignId || Fakeplan.PlanId == 0)
                        {
                            var by = new DBKey();
                            by.Key = item.AccountId.ToString();
                            by.Type = DBType.Account;
                            var plans = BPlan.GetListByPlanId(by, new string[] { item.CampaignId.ToString() });
                            if (plans != null && plans.Count > 0)
                            {
                                Fakeplan = plans[0];
                            }
                        }
                        // The account is fetched again whenever aDBKey.Key differs from the task's
                        // AccountId or none is loaded yet.
                        if (Fakeaccount == null || aDBKey.Key != item.AccountId.ToString())//如果账户不存在或者账户与调价关键词账户账户不相等，重新获取账户信息
                        {
                            DBKey key = new DBKey() { Key = item.AccountId.ToString(), Type = DBType.Account };
                            Fakeaccount = BAccount.GetMAccount(key);
                        }
                        kidlist.Add(item.KeywordId.ToString());
                        // Prices, keyword data and the pause state stay as stored; schedule, Ways,
                        // estimate order and a new rule with a new Rulesuuid replace the old
                        // values.
                        item.IsRunAtOnce = false;
                        item.EndDate = temp.EndDate;
                        item.OptHours = temp.OptHours;
                        item.StartDate = temp.StartDate;
                        item.IsEnableEstimate=temp.IsEnableEstimate;
                        item.UpdateTime=DateTime.Now;
                        item.Ways = temp.Ways;
                        item.Rule = new MBiddingRules();
                        item.Rule.Biddinguuid=item.Biddinguuid;
                        item.Rule.Rulesuuid = MyTools.NewGuid();
                        item.Rule.AdRankBegin = temp.Rule.AdRankBegin;
                        item.Rule.AdRankEnd = temp.Rule.AdRankEnd;
                        item.Rule.BidStepSize = temp.Rule.BidStepSize;
                        item.Rule.CreateTime=DateTime.Now;
                        item.Rule.MaxBid = temp.Rule.MaxBid;
                        item.Rule.MinBid = temp.Rule.MinBid;
                        SetRegion(rt, temp, Fakeplan, Fakeaccount, item);
                        item.Rule.RivalType = temp.Rule.RivalType;
                        item.Rule.RivalUrl = temp.Rule.RivalUrl;
                        item.Rule.ScheduleInterval = temp.Rule.ScheduleInterval;
                        item.Rule.SeoDomains = temp.Rule.SeoDomains;
                        item.Rule.SeoPosition = temp.Rule.SeoPosition;
                        item.Rule.SeoStrategy = temp.Rule.SeoStrategy;
                        item.Rule.Step = temp.Rule.Step;
                        item.Rule.Strategy = temp.Rule.Strategy;
                        item.Rule.Type = temp.Rule.Type;
                        item.Rule.UpdateTime=DateTime.Now;
                        item.Rule.VirtualHeight = temp.Rule.VirtualHeight;
                        item.Rule.VirtualHeightType = temp.Rule.VirtualHeightType;
                        list.Add(item);
                    }
                }
                if (list.Count > 0)
                {
                    // Update and the analytics event run only when at least one task qualified.
                    BBidding.Update(aDBKeyBid, list);
                    MBiddingInfo analytics = new MBiddingInfo() { T = EType.通过插件设置调价关键词, N = list.Count };
                    AnalyticsManager.RecordEvnet(EnumEvnet.SogouService_Bidding_ModifyBiddingWithRule, MyJson.SerializeObject(analytics));
                }
                saveFolder(temp, kidlist);
                Result.IsComplete = true;
                DialogResult = true;
                Close();
            }
            catch (BidException ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.保存调价规则失败.GetAttachException().Message);
            }
        }
        /// <summary>
        /// Choosing the new-folder pseudo item clears the selection so ComboBox_Folder.Text, which
        /// getBiddingRule reads, holds the name the user enters instead of the pseudo item's name.
        /// </summary>
        private void ComboBox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBox_Folder.SelectedValue != null && ComboBox_Folder.SelectedValue.ToString() == "__newfolder")
            {
                ComboBox_Folder.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Runs on every toggle and resets the week control to now through seven days with an empty
        /// time range, passing whether run-once is on; the label switches between start time and
        /// periodic time.
        /// </summary>
        private void Radio_Once_Checked(object sender, RoutedEventArgs e)
        {
            DTimeControl_SetRunOnWeek.SetDateTimeRange(DateTime.Now, DateTime.Now.AddDays(7), new MBiddingTimeRange(), Radio_Once.IsChecked.Value);
            if (Radio_Once.IsChecked.Value)
            {
                Radio_RunOnWeek.Content = "开始时间设定";
            }
            else
            {
                Radio_RunOnWeek.Content = "周期时间设定";
            }
        }
        /// <summary>
        /// Relies on the item order set in InitLoadingComboBox: index 0 disables the value box,
        /// index 1 shows the unit 元, anything else %.
        /// </summary>
        private void ComboBox_VitrualPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBox_VitrualPriceType.SelectedIndex == 0)
            {
                TextBox_VitrualPriceValue.IsEnabled = false;
            }
            else if (ComboBox_VitrualPriceType.SelectedIndex == 1)
            {
                TextBox_VitrualPriceValue.IsEnabled = true;
                Labbel_Virtual.Content = "元";
            }
            else
            {
                TextBox_VitrualPriceValue.IsEnabled = true;
                Labbel_Virtual.Content = "%";
            }
        }

        /// <summary>
        /// 设置右侧排名区间
        /// </summary>
        private void ComboBox_right_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A missing item or a Tag of 0 leaves the text boxes alone; otherwise the range spans
            // three ranks, e.g. Tag 3 gives 3 to 5. Each text assignment fires
            // textbox_right_rank_TextChanged, which moves this box in step with the values.
            ComboBoxItem cbmitem = ComboBox_right_be.SelectedItem as ComboBoxItem;
            if (cbmitem == null)
            {
                return;
            }
            int st = (cbmitem.Tag).ToInt();
            if (st == 0)
            {
                return;
            }
            textbox_right_rank_begin.Text = st.ToString();
            textbox_right_rank_end.Text = (st + 2).ToString();
        }

        /// <summary>
        /// 设置左侧排名区间
        /// </summary>
        private void ComboBox_left_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as the right side, e.g. Tag 2 fills 2 and 4.
            ComboBoxItem cbmitem = ComboBox_left_be.SelectedItem as ComboBoxItem;
            if (cbmitem == null)
            {
                return;
            }
            int st = (cbmitem.Tag).ToInt();
            if (st == 0)
            {
                return;
            }
            textbox_left_rank_begin.Text = st.ToString();
            textbox_left_rank_end.Text = (st + 2).ToString();
        }

        /// <summary>
        /// 右侧排名区间值改变
        /// </summary>
        private void textbox_right_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A span of exactly two starting at 1 to 6 selects index begin minus one, e.g. 2 and 4
            // select index 1; anything else, including unparsable text, selects index 6.
            var by = (textbox_right_rank_begin.Text).Trim().ToInt();
            var eny = (textbox_right_rank_end.Text).Trim().ToInt();
            if (eny - by == 2 && by <= 6 && by >= 1)
            {
                ComboBox_right_be.SelectedIndex = by - 1;
            }
            else
            {
                ComboBox_right_be.SelectedIndex = 6;
            }
        }

        /// <summary>
        /// textbox_left_rank_TextChanged - 左侧排名区间值改变
        /// </summary>
        private void textbox_left_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A span of exactly two starting at 1 to 8 selects index begin minus one, e.g. 5 and 7
            // select index 4; anything else selects index 8, the index the load path also uses for
            // stored ranges.
            int by = (textbox_left_rank_begin.Text).Trim().ToInt();
            int eny = (textbox_left_rank_end.Text).Trim().ToInt();
            if (eny - by == 2 && by <= 8 && by >= 1)
            {
                ComboBox_left_be.SelectedIndex = by - 1;
            }
            else
            {
                ComboBox_left_be.SelectedIndex = 8;
            }
        }
    }
}
