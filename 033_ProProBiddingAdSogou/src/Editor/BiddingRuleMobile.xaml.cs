/*
 * Shows a dialog that creates or edits mobile bidding rules for a set of keywords and reports the
 * outcome through Result. The constructor stores the key, keyword ids, existing biddings and
 * add/edit flag and wires the events. BiddingRule_Loaded then fills the folder, strategy,
 * virtual-price, interval and region lists and, when editing one bidding, maps its stored rule
 * back onto the controls. On confirm, getBiddingRule validates the controls into one template
 * MBidding, and AddRuleOption or SaveRuleOption copies that template onto each keyword's bidding
 * and writes the batch. saveFolder then links the keywords to a folder, using the loadfoldname
 * state captured at load time to set Result.IsFolderNew.
 */
using Pro.API;
using Pro.API.Sogou;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Controls;
using Pro.Model;
using Pro.Model.Analytics;
using Pro.Model.Bidding;
using Pro.Model.Bidding.Enum;
using Pro.Model.Sogou;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProBiddingAd.Sogou.Editor.View;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.Log;
using Pro.Exceptions;
using Pro.Analytics;
using Pro.ProjectInterfaces;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using MRegionCodeItem = Jwsem.sogouapi.Common.MRegionCodeItem;
using MRegionProvinceItem = Jwsem.sogouapi.Common.MRegionProvinceItem;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    /// <summary>
    /// 移动搜索竞价规则
    /// </summary>
    public partial class BiddingRuleMobile : FixedWindow
    {


        #region 属性
        /// <summary>
        /// Selects the save path: true makes Btn_Sure_Click call AddRuleOption and the Loaded
        /// handler count Keywrodids; false calls SaveRuleOption, counts abids and restores a stored
        /// rule when exactly one bidding is passed. Every bidding, rule and folder read or written
        /// below goes through aDBKeyBid (type 移动调价), while aDBKey is the caller's key and decides
        /// which account and keywords the dialog works on.
        /// </summary>
        private bool isAdd = true;
        /// <summary>
        /// 当前dbkey
        /// </summary>
        DBKey aDBKey = new DBKey();
        /// <summary>
        /// 关键词
        /// </summary>
        List<string> Keywrodids = new List<string>();
        /// <summary>
        /// 修改，显示对应的竞价信息
        /// </summary>
        List<MBidding> abids = new List<MBidding>();
        /// <summary>
        /// 移动竞价的dbkey
        /// </summary>
        DBKey aDBKeyBid = new DBKey() { Type = DBType.移动调价 };
        /// <summary>
        /// 调价规则文件夹路径
        /// </summary>
        string loadfoldname = string.Empty;
        /// <summary>
        /// 地域采样框
        /// </summary>
        List<RegionType> regionTypes = new List<RegionType>();



        #region 与客户端的绑定
        /// <summary>
        /// 地区采样字典
        /// </summary>
        Dictionary<string, MRegionProvinceItem> AllRegionDic;
        /// <summary>
        /// 当前计划的地区列表
        /// </summary>
        List<MRegionCodeItem> AllRegionList;

        #endregion

        /// <summary>
        /// 规则设置结果
        /// </summary>
        public BiddingRuleResult Result { get; set; }

        /// <summary>
        /// Keeps references to the caller's lists rather than copies and reads nothing from
        /// storage; all loading waits for the Loaded event, so the lists the restore code selects
        /// from are still empty here.
        /// </summary>
        public BiddingRuleMobile(DBKey dbkey, List<string> keywrodids, List<MBidding> bids, bool isadd)
        {
            InitializeComponent();

            this.isAdd = isadd;
            this.aDBKey = dbkey;
            this.Keywrodids = keywrodids;
            this.abids = bids;

            // Result exists from construction so the caller can read it after any close;
            // Btn_Sure_Click and the two save methods are what set IsComplete to true.
            this.Result = new BiddingRuleResult();
            Result.IsComplete = false;
            Result.IsFolderNew = false;

            // In edit mode the title message is replaced; the keyword count is written into
            // Label_keyword_num by the Loaded handler.
            if (!isadd)
            {
                Label_Title_Message.Content = "个调价关键词可以修改规则";
            }

            this.Loaded += BiddingRule_Loaded;

            this.Btn_Cancle.Click += Btn_Cancle_Click;
            this.Btn_Cancle2.Click += Btn_Cancle_Click;
            this.Btn_Sure.Click += Btn_Sure_Click;
            this.ComboBox_Folder.SelectionChanged += ComboBox_Folder_SelectionChanged;//文件夹选择事件
            // Checked and Unchecked share one handler, which reads IsChecked to tell them apart.
            // The handlers are attached before IsChecked is set, so if setting it changes the
            // state the handler runs now and seeds the time control and the label text for
            // single-bid mode.
            Radio_MobileOnce.Checked += Radio_MobileOnce_Checked;
            Radio_MobileOnce.Unchecked += Radio_MobileOnce_Checked;
            Radio_MobileOnce.IsChecked = true;

            //虚高切换事件
            this.ComboBox_VitrualPriceType.SelectionChanged += ComboBox_VitrualPriceType_SelectionChanged;
            // The preset range boxes and the rank text boxes drive each other: picking a preset
            // writes begin and end into the text boxes, and editing either text box moves the
            // preset to the matching entry or to a fallback entry.
            this.ComboBox_right_be.SelectionChanged += ComboBox_right_be_SelectionChanged;
            this.ComboBox_left_be.SelectionChanged += ComboBox_left_be_SelectionChanged;
            this.textbox_right_rank_begin.TextChanged += textbox_right_rank_TextChanged;
            this.textbox_right_rank_end.TextChanged += textbox_right_rank_TextChanged;
            this.textbox_left_rank_begin.TextChanged += textbox_left_rank_TextChanged;
            this.textbox_left_rank_end.TextChanged += textbox_left_rank_TextChanged;

            // Only Checked is handled, so unchecking the box does not show Label_Diff again.
            this.CheckBox_SaveFolder.Checked += CheckBox_SaveFolder_Checked;//选中文件夹保存事件
        }

        /// <summary>
        /// Label_Diff warns that several edited biddings sit in different folders; once saving into
        /// a folder is chosen, saveFolder gives every updated keyword that one folder, so the
        /// warning is hidden.
        /// </summary>
        void CheckBox_SaveFolder_Checked(object sender, RoutedEventArgs e)
        {
            if (Label_Diff.Visibility == Visibility.Visible)
            {
                Label_Diff.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region 页面加载部分
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BiddingRule_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 1 is the default target tab; restoring a single rule below can move it to
            // another tab.
            TabControl_Target.SelectedIndex = 1;
            // Adding counts the keyword ids passed in, editing counts the passed biddings.
            if (isAdd)
            {
                Label_keyword_num.Content = Keywrodids.Count;
            }
            else
            {
                Label_keyword_num.Content = abids.Count;
            }
            // These lists are filled before the restore block because it selects entries in
            // ComboBox_Strategy, ComboBox_VitrualPriceType and ComboBox_Loop and writes
            // ComboBox_Folder's text.
            InitLoadingFolder();
            InitLoadingComboBox();

            // Option 0 (plan default region) always exists; InitLoadingRegions appends option 1
            // only when sample regions are found. The handler is attached after SelectedIndex is
            // set, so the initial selection does not run it and the region boxes are collapsed
            // explicitly here.
            regionTypes.Add(new RegionType() { Text = "推广计划默认地域", Type = 0 });
            ComboBox_RegionType.ItemsSource = regionTypes;
            ComboBox_RegionType.DisplayMemberPath = "Text";
            ComboBox_RegionType.SelectedValuePath = "Type";
            ComboBox_RegionType.SelectedIndex = 0;
            ComboBox_RegionType.SelectionChanged += ComboBox_RegionType_SelectionChanged;
            ComboBox_Region.Visibility = System.Windows.Visibility.Collapsed;
            ComboBox_RegionCity.Visibility = System.Windows.Visibility.Collapsed;

            // For an account key the city box stays visible only when isSmallAccount returns true
            // for that account with "region_city"; get_bidRegion reads the city only while
            // CityPanel is visible.
            if (aDBKey.Type == DBType.Account)
            {
                if (!Pro.API.Sogou.RegionBiddingManager.isSmallAccount(Convert.ToInt64(aDBKey.Key), "region_city"))
                {
                    CityPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            if (!InitLoadingRegions(abids))
            {
                Result.IsComplete = false;
                Result.IsFolderNew = false;
                myDockPanel1.Visibility = System.Windows.Visibility.Visible;
                myDockPanel2.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Single-bidding edit: the stored rule is read by the bidding's uuid and mapped back
            // onto the controls. If no rule is found, the rule-dependent controls keep their
            // defaults, while priority, run time and folder are still restored from the bidding
            // itself.
            if (!isAdd && abids.Count == 1)
            {
                MBidding aBidding = abids[0];
                // Repeats the city check for the bidding's own account, so an edit opened with a
                // non-account key can also hide the city box.
                if (!Pro.API.Sogou.RegionBiddingManager.isSmallAccount(Convert.ToInt64(aBidding.AccountId), "region_city"))
                {
                    CityPanel.Visibility = System.Windows.Visibility.Collapsed;
                }

                MBiddingRules aBiddingRule = BBiddingRules.GetMBiddingRules(aDBKeyBid, aBidding.Biddinguuid);
                if (aBiddingRule != null)
                {
                    switch (aBidding.Ways)
                    {
                        case EBiddingWays.循环点击:
                            Radio_MobileLoop.IsChecked = true;
                            ComboBox_Loop.Text = aBiddingRule.ScheduleInterval.ToString();
                            break;
                        case EBiddingWays.单次出价:
                            Radio_MobileOnce.IsChecked = true;
                            break;
                    }
                    // Maps the stored rule type to a tab. On each side a single rank (begin equal
                    // to end) checks the fixed-position radio and selects the rank entry at index
                    // rank minus 1, e.g. rank 2 selects index 1; a range checks the range radio
                    // and writes both ends into the text boxes. 指定排名 and 指定出价 have no ranks to
                    // restore.
                    switch (aBiddingRule.Type)
                    {
                        case EBiddingRulesType.指定出价:
                            TabControl_Target.SelectedIndex = 0;
                            break;
                        case EBiddingRulesType.指定范围_左侧:
                        case EBiddingRulesType.保持固定排名_左侧:
                            TabControl_Target.SelectedIndex = 1;
                            if (aBiddingRule.AdRankBegin == aBiddingRule.AdRankEnd)
                            {
                                Radio_LeftFixPostion.IsChecked = true;
                                combobox_left_rank.SelectedIndex = aBiddingRule.AdRankBegin - 1;
                            }
                            else
                            {
                                // The preset is chosen before the texts are written; writing the
                                // stored begin and end afterwards raises the TextChanged handler,
                                // which picks the preset again from those numbers.
                                ComboBox_left_be.SelectedIndex = 2;
                                Radio_LeftSpacePostion.IsChecked = true;
                                textbox_left_rank_begin.Text = aBiddingRule.AdRankBegin.ToString();
                                textbox_left_rank_end.Text = aBiddingRule.AdRankEnd.ToString();
                            }
                            break;
                        case EBiddingRulesType.指定范围_右侧:
                        case EBiddingRulesType.保持固定排名_右侧:
                            TabControl_Target.SelectedIndex = 2;
                            if (aBiddingRule.AdRankBegin == aBiddingRule.AdRankEnd)
                            {
                                Radio_RightFixPostion.IsChecked = true;
                                combobox_right_rank.SelectedIndex = aBiddingRule.AdRankBegin - 1;
                            }
                            else
                            {
                                ComboBox_right_be.SelectedIndex = 8;
                                Radio_RightSpacePostion.IsChecked = true;
                                textbox_right_rank_begin.Text = aBiddingRule.AdRankBegin.ToString();
                                textbox_right_rank_end.Text = aBiddingRule.AdRankEnd.ToString();
                            }
                            break;
                        case EBiddingRulesType.指定排名:
                            TabControl_Target.SelectedIndex = 3;
                            break;
                    }
                    // Prices are shown with two decimals, the same precision get_MaxPrice and
                    // get_MinPrice round to on save.
                    MyTextBox_MaxPrice.Text = aBiddingRule.MaxBid.ToString("f2");
                    MyTextBox_MinPrice.Text = aBiddingRule.MinBid.ToString("f2");

                    // The last three characters of the region code decide the level. A code ending
                    // in "000" is looked up among the province items. Any other code of three or
                    // more characters gets its last three characters replaced by "000" to find its
                    // province, e.g. "123456" selects province "123000" and then city "123456".
                    // The province is selected first because its SelectionChanged handler fills
                    // ComboBox_RegionCity, which the city loop searches. A null or shorter region
                    // selects nothing.
                    string acode = (aBiddingRule.Region != null && aBiddingRule.Region.Length >= 3) ? aBiddingRule.Region.Substring(aBiddingRule.Region.Length - 3) : string.Empty;
                    if (acode == "000")
                    {
                        foreach (MRegionCodeItem item in ComboBox_Region.Items)
                        {
                            if (item.areacode == aBiddingRule.Region)
                            {
                                ComboBox_Region.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    else if (acode != string.Empty)
                    {
                        string citycode = aBiddingRule.Region.Substring(0, aBiddingRule.Region.Length - 3);
                        citycode += "000";
                        foreach (MRegionCodeItem item in ComboBox_Region.Items)
                        {
                            if (item.areacode == citycode)
                            {
                                ComboBox_Region.SelectedItem = item;
                                break;
                            }
                        }
                        foreach (MRegionCodeItem item in ComboBox_RegionCity.Items)
                        {
                            if (item.areacode == aBiddingRule.Region)
                            {
                                ComboBox_RegionCity.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    // Only 0 and 1 are mapped; index 1 exists only when InitLoadingRegions added
                    // the 指定地域 option.
                    if (aBiddingRule.RegionType == 0)
                    {
                        ComboBox_RegionType.SelectedIndex = 0;
                    }
                    else if (aBiddingRule.RegionType == 1)
                    {
                        ComboBox_RegionType.SelectedIndex = 1;
                    }
                }

                // Each item's Key is cast back to EBiddingRulesStrategy and compared with the
                // stored strategy; without a match the first entry set by InitLoadingComboBox
                // stays selected.
                foreach (Pro.Common.KeyValue item in ComboBox_Strategy.Items)
                {
                    if (aBiddingRule != null && (EBiddingRulesStrategy)item.Key == aBiddingRule.Strategy)
                    {
                        ComboBox_Strategy.SelectedItem = item;
                        break;
                    }
                }
                #region 优先级
                // 启用 maps to the order-first radio, anything else to price-first, matching how
                // getBiddingRule writes IsEnableEstimate back.
                if (aBidding.IsEnableEstimate == EEnableEstimate.启用)
                {
                    Radio_OrderFirst.IsChecked = true;
                }
                else
                {
                    Radio_PriceFirst.IsChecked = true;
                }
                #endregion
                // Restores the virtual-height type and value: for type 1 the value is shown with
                // two decimals, for type 2 it is multiplied by 100 and shown without decimals,
                // e.g. 0.15 becomes "15". Other types leave the value box unchanged.
                foreach (Pro.Common.KeyValue item in ComboBox_VitrualPriceType.Items)
                {
                    if (aBiddingRule != null && (int)item.Key == aBiddingRule.VirtualHeightType)
                    {
                        ComboBox_VitrualPriceType.SelectedItem = item;
                        if (1 == aBiddingRule.VirtualHeightType)
                        {
                            TextBox_VitrualPriceValue.Text = aBiddingRule.VirtualHeight.ToString("f2");
                        }
                        if (2 == aBiddingRule.VirtualHeightType)
                        {
                            TextBox_VitrualPriceValue.Text = (aBiddingRule.VirtualHeight * 100).ToString("f0");
                        }
                        break;
                    }
                }

                // A null OptHours means no schedule. This runs after the Ways switch because
                // toggling Radio_MobileOnce resets the time control to the next seven days; a
                // range set before that toggle would be overwritten.
                if (aBidding.OptHours == null)
                {
                    Radio_RunOnTime.IsChecked = true;
                }
                else
                {
                    Radio_RunOnWeek.IsChecked = true;
                    DTimeControl_SetRunOnWeek.SetDateTimeRange(aBidding.StartDate, aBidding.EndDate, aBidding.OptHours, Radio_MobileOnce.IsChecked.Value);
                }

                // A folder name found for the keyword checks the save box and is kept in
                // loadfoldname, which saveFolder compares with the saved name to decide
                // Result.IsFolderNew.
                string fname = BFolderRelation.FolderName(aDBKeyBid, aBidding.KeywordId);

                if (!string.IsNullOrEmpty(fname))
                {
                    CheckBox_SaveFolder.IsChecked = true;
                    ComboBox_Folder.Text = fname;
                    loadfoldname = fname;//加载出的文件夹名，用作判断一次添加多个关键词，保存时是否修改修改了文件夹名
                }
            }
            else if (!isAdd && abids.Count > 1)
            {
                // Editing several biddings restores no rule: each bidding is reloaded and its
                // folder compared with the first one's, and Label_Diff is shown at the first
                // difference. Example: folders A, A, B show the label on the third bidding and
                // stop the loop.
                MBidding aBidding = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                string path = BFolderRelation.FolderName(aDBKeyBid, aBidding.KeywordId);
                for (int i = 1; i < abids.Count; i++)
                {
                    aBidding = BBidding.GetMBidding(aDBKeyBid, abids[i].Biddinguuid);
                    string p = BFolderRelation.FolderName(aDBKeyBid, aBidding.KeywordId);
                    if (path != p)
                    {
                        Label_Diff.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                }
            }
        }

        void ComboBox_RegionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Type 1 (指定地域) shows the province and city boxes; type 0 or any other value collapses
            // them, and get_bidRegion then returns an empty region.
            RegionType aRegionType = (RegionType)ComboBox_RegionType.SelectedItem;
            switch (aRegionType.Type)
            {
                case 1:
                    ComboBox_Region.Visibility = System.Windows.Visibility.Visible;
                    ComboBox_RegionCity.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 0:
                default:
                    ComboBox_Region.Visibility = System.Windows.Visibility.Collapsed;
                    ComboBox_RegionCity.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 加载文件夹列表
        /// </summary>
        void InitLoadingFolder()
        {
            // Lists the stored folders plus a final pseudo entry whose uuid is "__newfolder";
            // ComboBox_Folder_SelectionChanged clears the selection when that entry is picked. A
            // null result from GetList leaves the box without items. SelectedIndex 0 picks the
            // first stored folder, or the pseudo entry when none are stored.
            ComboBox_Folder.SelectedValuePath = EFolder.uuid.ToString();
            ComboBox_Folder.DisplayMemberPath = EFolder.Name.ToString();
            List<MFolder> folderlist = new BFolder().GetList(aDBKeyBid);
            if (folderlist != null)
            {
                MFolder aFolder = new MFolder();
                aFolder.Folderuuid = "__newfolder";
                aFolder.Name = "新增调价文件夹";
                aFolder.IsNewFolder = true;
                folderlist.Add(aFolder);

                ComboBox_Folder.ItemsSource = folderlist;
                if (ComboBox_Folder.Items.Count > 0)
                {
                    ComboBox_Folder.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 加载常用设置值
        /// </summary>
        void InitLoadingComboBox()
        {
            // SelectedValuePath is never set on these boxes, so SelectedValue reads back as the
            // selected KeyValue item itself; getBiddingRule relies on this when it casts
            // SelectedValue to KeyValue and takes its Key.
            List<KeyValue> list = new List<KeyValue>();
            KeyValue aKeyValue = new KeyValue();
            aKeyValue.Key = EBiddingRulesStrategy.flexible;
            aKeyValue.Value = EBiddingRulesStrategy.flexible.GetAttachBinderData();
            list.Add(aKeyValue);

            aKeyValue = new KeyValue();
            aKeyValue.Key = EBiddingRulesStrategy.waiting;
            aKeyValue.Value = EBiddingRulesStrategy.waiting.GetAttachBinderData();
            list.Add(aKeyValue);

            aKeyValue = new KeyValue();
            aKeyValue.Key = EBiddingRulesStrategy.stop;
            aKeyValue.Value = EBiddingRulesStrategy.stop.GetAttachBinderData();
            list.Add(aKeyValue);

            ComboBox_Strategy.ItemsSource = list;
            ComboBox_Strategy.SelectedValue = "Key";
            ComboBox_Strategy.DisplayMemberPath = "Value";
            ComboBox_Strategy.SelectedIndex = 0;

            #region 虚高的类型
            // The order here fixes the indexes ComboBox_VitrualPriceType_SelectionChanged tests: 0
            // NoVirtual, 1 FixedMoney, 2 ScaleMoney.
            List<KeyValue> list2 = new List<KeyValue>();
            aKeyValue = new KeyValue();
            aKeyValue.Key = EVirtualType.NoVirtual;
            aKeyValue.Value = EVirtualType.NoVirtual.GetAttachBinderData();
            list2.Add(aKeyValue);

            aKeyValue = new KeyValue();
            aKeyValue.Key = EVirtualType.FixedMoney;
            aKeyValue.Value = EVirtualType.FixedMoney.GetAttachBinderData();
            list2.Add(aKeyValue);

            aKeyValue = new KeyValue();
            aKeyValue.Key = EVirtualType.ScaleMoney;
            aKeyValue.Value = EVirtualType.ScaleMoney.GetAttachBinderData();
            list2.Add(aKeyValue);

            ComboBox_VitrualPriceType.ItemsSource = list2;
            ComboBox_VitrualPriceType.SelectedValue = "Key";
            ComboBox_VitrualPriceType.DisplayMemberPath = "Value";
            ComboBox_VitrualPriceType.SelectedIndex = 0;
            #endregion

            // Interval choices in minutes, per the range message in get_scheduleInterval; index 2
            // makes "30" the default. "自定义" is not a number, so get_scheduleInterval throws unless
            // a number has been typed into the box.
            ComboBox_Loop.Items.Add("120");
            ComboBox_Loop.Items.Add("60");
            ComboBox_Loop.Items.Add("30");
            ComboBox_Loop.Items.Add("15");
            ComboBox_Loop.Items.Add("10");
            ComboBox_Loop.Items.Add("5");
            ComboBox_Loop.Items.Add("自定义");
            ComboBox_Loop.SelectedIndex = 2;
        }

        /// <summary>
        /// 地域的初始化与加载
        /// </summary>
        /// <returns></returns>
        bool InitLoadingRegions(List<MBidding> bids)
        {
            #region 地域
            // Both region boxes bind areacode as value and areaname as text. The province handler
            // is attached here, once per Loaded event.
            ComboBox_Region.SelectedValuePath = "areacode";
            ComboBox_Region.DisplayMemberPath = "areaname";
            ComboBox_RegionCity.SelectedValuePath = "areacode";
            ComboBox_RegionCity.DisplayMemberPath = "areaname";
            ComboBox_Region.SelectionChanged += ComboBox_Region_SelectionChanged;
            // The map goes from account id to keyword ids. An account key (the page's tree nodes)
            // puts all keywords under the dialog's account, while a 移动调价 key groups the existing
            // biddings by their own account. Other key types leave it empty.
            Dictionary<long, List<string>> dic = new Dictionary<long, List<string>>();
            switch (aDBKey.Type)
            {
                case DBType.Account:
                    dic[MyConvert.ToLong(aDBKey.Key)] = Keywrodids;
                    break;
                case DBType.移动调价:
                    foreach (var item in bids)
                    {
                        if (dic.ContainsKey(item.AccountId))
                        {
                            dic[item.AccountId].Add(item.KeywordId.ToString());
                        }
                        else
                        {
                            dic[item.AccountId] = new List<string>() { item.KeywordId.ToString() };
                        }
                    }
                    break;
            }

            // GetRegionsByKeywordid turns the account-to-keywords map into a dictionary whose keys
            // are looked up by province areacode in ComboBox_Region_SelectionChanged; each entry
            // holds the province item and its city items. When no province comes back, the 指定地域
            // option is not added and ComboBox_Region stays unbound.
            AllRegionDic = BiddingGetPlanRegions.GetRegionsByKeywordid(dic);
            AllRegionList = new List<MRegionCodeItem>();
            foreach (string item in AllRegionDic.Keys)
            {
                AllRegionList.Add(AllRegionDic[item].ProvinceItem);
            }
            if (AllRegionList.Count > 0)
            {
                regionTypes.Add(new RegionType() { Text = "指定地域", Type = 1 });
            }
            else//如果没有采样地域信息就不初始化了
            {
                return true;
            }
            ComboBox_Region.ItemsSource = AllRegionList;
            ComboBox_Region.SelectedIndex = 0;
            #endregion

            return true;
        }
        #endregion

        #region 事件
        /// <summary>
        /// 地域大类的指定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Fills the city box from the selected province's dictionary entry. A province without
            // cities gets a single "无" item with no areacode and the box is disabled;
            // get_bidRegion sees the empty areacode and falls back to the province. A selection
            // with no dictionary entry leaves the city list as it was.
            MRegionCodeItem aItem = ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (aItem == null) { return; }
            if (!AllRegionDic.ContainsKey(aItem.areacode)) { return; }
            if (AllRegionDic[aItem.areacode].CityItems.Count > 0)
            {
                ComboBox_RegionCity.IsEnabled = true;
                ComboBox_RegionCity.ItemsSource = AllRegionDic[aItem.areacode].CityItems;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>()
                {
                    new MRegionCodeItem(){areaname="无"}
                };
                ComboBox_RegionCity.IsEnabled = false;
                ComboBox_RegionCity.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Both cancel buttons share this handler; it writes nothing and reports an incomplete
            // result.
            Result.IsComplete = false;
            Result.IsFolderNew = false;
            this.Close();
        }
        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            // IsComplete is set before the save runs; a validation error then only shows a message
            // and the dialog stays open.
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
        /// 新增调价规则
        /// </summary>
        void AddRuleOption()
        {
            // getBiddingRule validates all input before anything is written, so a bad field stops
            // the save before any storage call. A BidException shows its own message; any other
            // exception shows the generic system error.
            try
            {
                // Only an account key (the page's tree nodes) can add rules. Any other key returns
                // without saving and leaves the dialog open.
                if (aDBKey.Type != DBType.Account)
                {
                    return;
                }
                // getBiddingRule(true) builds the template with BiddingPause 启用, so every added
                // bidding starts enabled.
                MBidding aBidding = getBiddingRule(true);
                RegionType aRegionType = (RegionType)ComboBox_RegionType.SelectedItem;
                #region 添加调价规则以及新增关键词的插入
                #region 获取关键词信息
                List<VKeyWord> mKeywords = BKeyword.GetBiddingList(aDBKey, Keywrodids);
                List<MBidding> bids = new List<MBidding>();
                List<string> ids = new List<string>();
                VPlan acPlan = new VPlan();
                acPlan.Planuuid = string.Empty;
                MAccount tempAccount = null;
                foreach (VKeyWord item in mKeywords)
                {
                    // The plan is reloaded only when the keyword's Planuuid differs from the
                    // cached plan or none is cached; if the lookup finds nothing, the previous
                    // plan stays in use for SetRegion.
                    if (acPlan.Planuuid != item.Planuuid || string.IsNullOrEmpty(acPlan.Planuuid))
                    {
                        List<VPlan> VPlanList = BPlan.GetListByPlanId(aDBKey, new string[] { item.PlanID.ToString() });
                        if (VPlanList != null && VPlanList.Count > 0)
                        {
                            acPlan = VPlanList[0];//当前的移动关键词的计划，用来判断地域信息
                        }
                    }
                    // For keywords of the dialog's own account the account is read once; a keyword
                    // from any other account re-reads it on every iteration.
                    if (tempAccount == null || aDBKey.Key != item.AccountID.ToString())//账户地域信息
                    {
                        DBKey aDBKeyAcc = new DBKey() { Key = item.AccountID.ToString(), Type = DBType.搜狗 };
                        tempAccount = BAccount.GetMAccount(aDBKeyAcc);
                    }
                    ids.Add(item.KeyWordID.ToString());
                    // Each keyword gets a new bidding with a fresh uuid: schedule, mode, priority,
                    // pause and account come from the template, while group, plan, prices, match
                    // type, quality and URL come from the keyword.
                    MBidding _m = new MBidding();
                    _m.IsRunAtOnce = true;
                    _m.Biddinguuid = MyTools.NewGuid();
                    _m.AccountId = aBidding.AccountId;
                    _m.AdGroupId = item.GroupID;
                    _m.AdGroupName = item.VGroupName;
                    _m.BiddingPause = aBidding.BiddingPause;
                    _m.BiddingStatus = aBidding.BiddingStatus;
                    _m.Campaign = item.VPlanName;
                    _m.CampaignId = item.PlanID;
                    _m.ClientID = aBidding.ClientID;
                    _m.IsEnableEstimate = aBidding.IsEnableEstimate;
                    _m.CreateTime = DateTime.Now;
                    // The starting price is PriceBackup when positive, otherwise the group price;
                    // e.g. PriceBackup 0 and GroupPrice 1.20 give 1.20. InitPrice and
                    // InitMobilePrice below keep these starting values.
                    if (item.PriceBackup > 0)
                    {
                        _m.CurrentPrice = item.PriceBackup;
                    }
                    else
                    {
                        _m.CurrentPrice = item.GroupPrice;
                    }
                    _m.EndDate = aBidding.EndDate;
                    _m.Keyword = item.KeyWord;
                    _m.KeywordId = item.KeyWordID;
                    _m.KeywordPause = MyConvert.ToBool((int)item.PauseBackup);
                    _m.KeywordStatus = (int)item.OnlineStatus;
                    _m.MatchType = (int)item.MatchTypeBackup;
                    _m.Network = DBType.搜狗;
                    _m.OptHours = aBidding.OptHours;
                    _m.Priority = aBidding.Priority;
                    _m.QualityScope = item.Quality.ToInt();
                    _m.Region = item.Regions;
                    _m.ServiceId = DBKey.UserNameIndex;
                    _m.StartDate = aBidding.StartDate;
                    _m.UpdateTime = DateTime.Now;
                    _m.Visiturl = item.Url;
                    _m.Ways = aBidding.Ways;
                    _m.MobileQuality = item.MobileQuality;
                    _m.PriceRatio = item.VPriceRate;
                    _m.MobilePrice = item.VMobilePrice;

                    _m.InitMobilePrice = _m.MobilePrice;
                    _m.InitPrice = _m.CurrentPrice;
                    // The rule is copied field by field, so each bidding owns a separate rule
                    // object with its own Rulesuuid and a link to its own Biddinguuid. SetRegion
                    // sits among the copies and sets Region and RegionType per keyword from that
                    // keyword's plan or account.
                    _m.Rule = new MBiddingRules();
                    _m.Rule.Biddinguuid = _m.Biddinguuid;
                    _m.Rule.Rulesuuid = MyTools.NewGuid();
                    _m.Rule.AdRankBegin = aBidding.Rule.AdRankBegin;
                    _m.Rule.AdRankEnd = aBidding.Rule.AdRankEnd;
                    _m.Rule.BidStepSize = aBidding.Rule.BidStepSize;
                    _m.Rule.CreateTime = DateTime.Now;
                    _m.Rule.MaxBid = aBidding.Rule.MaxBid;
                    _m.Rule.MinBid = aBidding.Rule.MinBid;
                    SetRegion(aRegionType, aBidding, acPlan, tempAccount, _m);
                    _m.Rule.RivalType = aBidding.Rule.RivalType;
                    _m.Rule.RivalUrl = aBidding.Rule.RivalUrl;
                    _m.Rule.ScheduleInterval = aBidding.Rule.ScheduleInterval;
                    _m.Rule.SeoDomains = aBidding.Rule.SeoDomains;
                    _m.Rule.SeoPosition = aBidding.Rule.SeoPosition;
                    _m.Rule.SeoStrategy = aBidding.Rule.SeoStrategy;
                    _m.Rule.Step = aBidding.Rule.Step;
                    _m.Rule.Strategy = aBidding.Rule.Strategy;
                    _m.Rule.Type = aBidding.Rule.Type;
                    _m.Rule.UpdateTime = DateTime.Now;
                    _m.Rule.VirtualHeight = aBidding.Rule.VirtualHeight;
                    _m.Rule.VirtualHeightType = aBidding.Rule.VirtualHeightType;

                    // The keyword id to bidding uuid pair is registered here, before the batch
                    // insert below runs.
                    BiddinguuidManager.DicAdd(_m.KeywordId.ToString(), _m.Biddinguuid);

                    bids.Add(_m);
                }
                #endregion

                #region 将调价规则插入本地数据库
                // With no keywords returned, the insert and the analytics event are skipped, but
                // saveFolder still runs and the dialog closes as complete.
                if (bids.Count > 0)
                {
                    BBidding.Insert(aDBKeyBid, bids);

                    #region 用户行为统计
                    // Records an add event whose count is the number of inserted biddings.
                    MBiddingInfo aMBiddingInfo = new MBiddingInfo();
                    aMBiddingInfo.T = EType.添加;
                    aMBiddingInfo.N = bids.Count;
                    AnalyticsManager.RecordEvnet(EnumEvnet.BiddingInfo, MyJson.SerializeObject(aMBiddingInfo));
                    #endregion
                }
                #endregion

                // saveFolder receives only the ids of keywords that got a bidding.
                saveFolder(aBidding, ids);
                Result.IsComplete = true;
                // DialogResult true is what a ShowDialog caller receives as success.
                DialogResult = true;
                Close();
                #endregion
            }
            catch (BidException ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", System.Windows.MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.系统异常.GetAttachException().Message);
            }


        }
        /// <summary>
        /// 地域设置
        /// </summary>
        /// <param name="rtype"></param>
        /// <param name="_bidding"></param>
        /// <param name="tempPlan"></param>
        /// <param name="acc"></param>
        /// <param name="_m"></param>
        private void SetRegion(RegionType rtype, MBidding _bidding, VPlan tempPlan, MAccount acc, MBidding _m)
        {
            // For the plan-default option the first entry of the plan's bracketed region list is
            // used, e.g. "[12,34]" gives "12"; an empty or "[]" plan list falls back to the
            // account's list, and with neither the region is "1000". A first entry of "1" is
            // stored as "1000" as well.
            if (rtype.Type == 0 && tempPlan != null)
            {
                _m.Rule.RegionType = 0;

                string[] regions = null;
                if (tempPlan.Regions != "[]" && !string.IsNullOrEmpty(tempPlan.Regions))
                {
                    string region = tempPlan.Regions.Trim('[');
                    string region1 = region.Trim(']');
                    regions = region1.Split(',');
                }
                if (regions != null && regions.Length > 0)
                {
                    if (regions[0] != "1")
                    {
                        _m.Rule.Region = regions[0];
                        return;
                    }
                    else
                    {
                        _m.Rule.Region = "1000";
                        return;
                    }
                }
                else if (!string.IsNullOrEmpty(acc.Regions))
                {
                    // Split returns at least one element, so this check always passes; an account
                    // list of "[]" yields one empty entry and Region becomes an empty string.
                    string region = acc.Regions.Trim('[');
                    string region1 = region.Trim(']');
                    regions = region1.Split(',');
                    if (regions != null && regions.Length > 0)
                    {
                        if (regions[0] != "1")
                        {
                            _m.Rule.Region = regions[0];
                            return;
                        }
                        else
                        {
                            _m.Rule.Region = "1000";
                            return;
                        }
                    }
                }
                else
                {
                    _m.Rule.Region = "1000";
                    return;
                }
            }
            else
            {
                // The dialog's region, built by get_bidRegion from the province or city box, is
                // used with RegionType 1.
                _m.Rule.RegionType = 1;
                _m.Rule.Region = _bidding.Rule.Region;
            }
        }

        /// <summary>
        /// 获取调价规则
        /// </summary>
        /// <param name="isAddTask">是否启用</param>
        /// <returns></returns>
        private MBidding getBiddingRule(bool isAddTask)
        {

            // Reads every control into one template MBidding; the first invalid field throws a
            // BidException whose message the save methods show. The read order decides which error
            // appears first: prices, interval, virtual height, region, then ranks and the
            // schedule.
            MBiddingRules aBiddingRule = new MBiddingRules();
            #region 名次相关
            int adRankBegin = 0;
            int adRankEnd = 0;
            string desc = string.Empty;
            #endregion
            #region 出价相关
            KeyValue aKeyValue = ComboBox_Strategy.SelectedValue as KeyValue;
            EBiddingRulesStrategy aStrategy = (EBiddingRulesStrategy)aKeyValue.Key;
            aBiddingRule.Strategy = aStrategy;
            // get_MaxPrice also parses and checks the minimum, so an invalid minimum can be
            // reported from this call.
            double maxPrice = get_MaxPrice();
            aBiddingRule.MaxBid = maxPrice;
            double minPrice = get_MinPrice();
            aBiddingRule.MinBid = minPrice;
            int interval = get_scheduleInterval();
            aBiddingRule.ScheduleInterval = interval;
            #endregion
            #region 虚高重构后
            // A scale value is stored as a fraction and a fixed amount as entered: 15 % becomes
            // 0.15, and 12.34 % becomes 0.1234, which the rounding below turns into 0.12.
            aBiddingRule.VirtualHeightType = 0;
            KeyValue keyvalue_Vitrual = ComboBox_VitrualPriceType.SelectedValue as KeyValue;
            EVirtualType VirtualType = (EVirtualType)keyvalue_Vitrual.Key;
            double VirPrice = get_VirtualPrice(VirtualType);
            aBiddingRule.VirtualHeightType = (long)VirtualType;
            switch (VirtualType)
            {
                case EVirtualType.FixedMoney://金额虚高
                    aBiddingRule.VirtualHeight = Convert.ToDouble(VirPrice);
                    break;
                case EVirtualType.ScaleMoney://比例虚高
                    aBiddingRule.VirtualHeight = (Convert.ToDouble(VirPrice) / 100);
                    break;
                case EVirtualType.NoVirtual://无虚高
                default:
                    aBiddingRule.VirtualHeight = 0;
                    break;
            }
            aBiddingRule.VirtualHeight = Math.Round(aBiddingRule.VirtualHeight, 2);
            #endregion

            #region 地域相关
            // Empty for the plan-default option; SetRegion then sets the real region per keyword.
            aBiddingRule.Region = get_bidRegion();
            #endregion

            #region 调价方式
            // The selected tab's Tag gives the rule type. On the left and right tabs the range
            // radio turns 指定范围 into 保持固定排名, so in this code 指定范围 carries a single rank (begin
            // equals end) and 保持固定排名 carries a begin–end range.
            TabItem aTabItem = TabControl_Target.SelectedItem as TabItem;
            EBiddingRulesType ruleType = (EBiddingRulesType)aTabItem.Tag.ToInt();
            if (ruleType == EBiddingRulesType.指定范围_左侧 && Radio_LeftSpacePostion.IsChecked == true)
            {
                ruleType = EBiddingRulesType.保持固定排名_左侧;
            }
            else if (ruleType == EBiddingRulesType.指定范围_右侧 && Radio_RightSpacePostion.IsChecked == true)
            {
                ruleType = EBiddingRulesType.保持固定排名_右侧;
            }

            switch (ruleType)
            {
                case EBiddingRulesType.指定范围_右侧:
                    #region 右侧固定排名
                    int rank1 = 0;
                    // The rank entry's Tag is the rank; no selection or a Tag of 0 or less throws.
                    ComboBoxItem aCBItem1 = combobox_right_rank.SelectedItem as ComboBoxItem;
                    if (aCBItem1 != null)
                    {
                        rank1 = aCBItem1.Tag.ToInt();
                    }
                    if (rank1 <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    adRankBegin = rank1;
                    adRankEnd = adRankBegin;
                    #endregion
                    break;
                case EBiddingRulesType.保持固定排名_右侧:
                    #region 右侧保持排名在一个范围
                    int rank2 = 0;
                    int rank3 = 0;
                    // A range needs begin of at least 1 and an end strictly greater than begin:
                    // begin 2 and end 4 pass, begin 3 and end 3 throw.
                    if (!int.TryParse(textbox_right_rank_begin.Text.Trim(), out rank2))
                    {
                        throw new BidException("对不起,右侧开始排名格式错误");
                    }
                    if (rank2 <= 0)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于1");
                    }
                    if (!int.TryParse(textbox_right_rank_end.Text.Trim(), out rank3))
                    {
                        throw new BidException("对不起,右侧结束排名格式错误");
                    }
                    if (rank3 <= rank2)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于结束排名");
                    }
                    adRankBegin = rank2;
                    adRankEnd = rank3;
                    #endregion
                    break;
                case EBiddingRulesType.指定范围_左侧:
                    #region 左侧固定排名
                    int rank = 0;
                    ComboBoxItem aCBItem = combobox_left_rank.SelectedItem as ComboBoxItem;
                    if (aCBItem != null)
                    {
                        rank = aCBItem.Tag.ToInt();
                    }
                    if (rank <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    adRankBegin = rank;
                    adRankEnd = adRankBegin;
                    #endregion
                    break;
                case EBiddingRulesType.保持固定排名_左侧:
                    #region 左侧保持排名在一个范围
                    int left_rank1 = 0;
                    int left_rank2 = 0;
                    // Same checks as the right-side range: begin of at least 1 and an end strictly
                    // greater than begin.
                    if (!int.TryParse(textbox_left_rank_begin.Text.Trim(), out left_rank1))
                    {
                        throw new BidException("对不起,左侧开始排名格式错误");
                    }
                    if (left_rank1 <= 0)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于1");
                    }
                    if (!int.TryParse(textbox_left_rank_end.Text.Trim(), out left_rank2))
                    {
                        throw new BidException("对不起,左侧结束排名格式错误");
                    }
                    if (left_rank2 <= left_rank1)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于结束排名");
                    }
                    adRankBegin = left_rank1;
                    adRankEnd = left_rank2;
                    #endregion
                    break;
                case EBiddingRulesType.指定排名:
                    // 指定排名 always targets rank 1; 指定出价 leaves both ranks at 0.
                    adRankBegin = 1;
                    adRankEnd = adRankBegin;
                    break;
                case EBiddingRulesType.指定出价:
                    break;
            }
            aBiddingRule.Type = ruleType;
            aBiddingRule.AdRankBegin = adRankBegin;
            aBiddingRule.AdRankEnd = adRankEnd;
            #endregion

            MBidding aBidding = new MBidding();
            aBidding.Rule = aBiddingRule;
            aBidding.ClientID = LocalParaFactory.GetClientID();
            // AccountId comes from the dialog's key; Convert.ToInt64 throws FormatException on a
            // non-numeric key, which the save methods report as the generic error.
            aBidding.AccountId = Convert.ToInt64(aDBKey.Key);
            aBidding.Keyword = string.Empty;
            if (Radio_MobileLoop.IsChecked.Value)
            {
                aBidding.Ways = EBiddingWays.循环点击;
            }
            else
            {
                aBidding.Ways = EBiddingWays.单次出价;
            }

            // A schedule takes the time control's dates and hours, and EndDate is stored one day
            // after the chosen end, e.g. an end on the 10th is stored as the 11th.
            // GetDateTimeRange and ValidDateFormat run before the dates are read. Without a
            // schedule the bidding runs from now for seven days with no hour filter.
            if (Radio_RunOnWeek.IsChecked.Value)
            {
                DTimeControl_SetRunOnWeek.GetDateTimeRange();
                DTimeControl_SetRunOnWeek.ValidDateFormat();
                aBidding.StartDate = DTimeControl_SetRunOnWeek.StartDate;
                aBidding.EndDate = DTimeControl_SetRunOnWeek.EndDate.AddDays(1);
                aBidding.OptHours = DTimeControl_SetRunOnWeek.TimeRange;
            }
            else
            {
                aBidding.StartDate = DateTime.Now;
                aBidding.EndDate = DateTime.Now.AddDays(7);
                aBidding.OptHours = null;
            }

            #region 有效出价第一，点击率优先
            if (Radio_OrderFirst.IsChecked.Value)
            {
                aBidding.IsEnableEstimate = EEnableEstimate.启用;
            }
            else
            {
                aBidding.IsEnableEstimate = EEnableEstimate.不启用;
            }
            #endregion
            // Both save paths pass true; SaveRuleOption does not copy BiddingPause into the
            // existing biddings.
            if (isAddTask)
            {
                aBidding.BiddingPause = EBiddingPause.启用;
            }
            else
            {
                aBidding.BiddingPause = EBiddingPause.暂停;
            }

            // A folder name is set only when saving to a folder is checked and the box has text;
            // otherwise FolderName stays unset and saveFolder deletes the keywords' folder
            // relations.
            if (CheckBox_SaveFolder.IsChecked.Value && !string.IsNullOrEmpty(ComboBox_Folder.Text.Trim()))
            {
                aBidding.FolderName = ComboBox_Folder.Text.Trim();
            }

            return aBidding;
        }
        /// <summary>
        /// 获取最大金额
        /// </summary>
        /// <returns></returns>
        double get_MaxPrice()
        {
            // Valid maximum: a number from 0.01 to 999.99 that is not below the minimum, e.g. a
            // maximum of 0.50 with a minimum of 0.80 throws. The comparison uses unrounded values
            // and the rounding to two decimals comes after, so 1.234 is stored as 1.23.
            double maxPrice = 0;
            if (!double.TryParse(MyTextBox_MaxPrice.Text.Trim(), out maxPrice))
            {
                throw new BidException("最高出价输入不正确");
            }
            if (maxPrice > 999.99 || maxPrice < 0.01)
            {
                throw new BidException("最高出价超出0.01~999.99正常范围");
            }
            if (maxPrice < get_MinPrice())
            {
                throw new BidException("最高出价不能小于 " + get_MinPrice().ToString("f2"));
            }
            maxPrice = Math.Round(maxPrice, 2);
            return maxPrice;
        }
        /// <summary>
        /// 获取最小金额
        /// </summary>
        /// <returns></returns>
        double get_MinPrice()
        {
            // Same 0.01–999.99 range as the maximum, checked before rounding to two decimals.
            double minPrice = 0.1;
            if (!double.TryParse(MyTextBox_MinPrice.Text.Trim(), out minPrice))
            {
                throw new BidException("最小价格输入不正确");
            }
            if (minPrice > 999.99 || minPrice < 0.01)
            {
                throw new BidException("最小出价超出 0.01~999.99 正常范围");
            }
            minPrice = Math.Round(minPrice, 2);
            return minPrice;
        }
        /// <summary>
        /// 获取周期执行间隔
        /// </summary>
        /// <returns></returns>
        int get_scheduleInterval()
        {
            // Single-bid mode never reads the box and returns 30. Loop mode accepts whole minutes
            // from 5 to 300: "60" passes, while "2" or "自定义" throws.
            int interval = 30;
            if (!Radio_MobileLoop.IsChecked.Value)
            {
                return interval;
            }
            if (!int.TryParse(ComboBox_Loop.Text.Trim(), out interval))
            {
                throw new BidException("运行间隔输入不正确");
            }
            if (interval > 300 || interval < 5)
            {
                throw new BidException("运行间隔超出正常范围5~300分钟");
            }
            return interval;
        }
        /// <summary>
        /// 获取虚高价格
        /// </summary>
        /// <returns></returns>
        double get_VirtualPrice(EVirtualType VirtualType)
        {
            // NoVirtual returns 0 without reading the text. A fixed amount must be above 0 and at
            // most 100; a scale must be above 1 and at most 100, so "1" throws and "1.5" passes.
            string VirtualPrice = TextBox_VitrualPriceValue.Text.Trim();
            double VirPrice = 0;
            if (VirtualType == EVirtualType.NoVirtual)//无虚高
            {
                return VirPrice;
            }
            if (!double.TryParse(VirtualPrice.Trim(), out VirPrice))
            {
                throw new BidException("虚高价格输入不正确");
            }
            if (VirtualType == EVirtualType.FixedMoney)//金额虚高
            {
                if (VirPrice > 100)
                {
                    throw new BidException("固定虚高价格不能大于100元");
                }
                if (VirPrice <= 0)
                {
                    throw new BidException("固定虚高价格必须在0元以上");
                }
            }
            if (VirtualType == EVirtualType.ScaleMoney)//比例虚高
            {
                if (VirPrice > 100)
                {
                    throw new BidException("比例虚高不能大于100%");
                }
                if (VirPrice <= 1)
                {
                    throw new BidException("比例虚高必须在1%以上");
                }
            }
            return VirPrice;
        }
        /// <summary>
        /// 获取地域信息
        /// </summary>
        /// <returns></returns>
        string get_bidRegion()
        {
            // Returns an empty string for the plan-default option; for a specified region the
            // province box must have a selection and non-empty text, otherwise the error tells the
            // user the selected keywords share no region.
            RegionType aRegionType = ComboBox_RegionType.SelectedItem as RegionType;
            if (aRegionType != null && aRegionType.Type == 0)
            {
                return string.Empty;
            }

            if (ComboBox_Region.SelectedItem == null || ComboBox_Region.Text == string.Empty)
            {
                throw new BidException("对不起，采样地域不能为空，请重新选择或分计划添加关键词！当前选择关键词没有共同的投放地区！");
            }
            MRegionCodeItem aItem = null;
            // The city is taken only while its box is shown (the account passes the city check).
            if (CityPanel.Visibility == System.Windows.Visibility.Visible && ComboBox_RegionCity.Items.Count > 0)
            {
                aItem = ComboBox_RegionCity.SelectedItem as MRegionCodeItem;
            }
            // The "无" placeholder and a hidden city box both leave no city code, so the province
            // item is used instead.
            if (aItem == null || string.IsNullOrEmpty(aItem.areacode))
            {
                aItem = ComboBox_Region.SelectedItem as MRegionCodeItem;
            }
            if (aItem == null)
            {
                throw new BidException("采样地域获取失败！");
            }
            return aItem.areacode;
        }
        /// <summary>
        /// 保存调价的文件夹
        /// </summary>
        void saveFolder(MBidding _bidding, List<string> _keywordids)
        {
            // With a folder name, the folder is looked up by name and created when missing; if
            // that insert returns 0 or less, no relations are written and IsFolderNew keeps the
            // false set in Btn_Sure_Click. Every passed keyword id is then linked to the folder.
            // Without a folder name, the keywords' relations are deleted instead.
            if (!string.IsNullOrEmpty(_bidding.FolderName))
            {
                string folderid = BFolder.GetFolderuuid(aDBKeyBid, _bidding.FolderName);
                if (string.IsNullOrEmpty(folderid))
                {//创建文件夹
                    folderid = MyTools.NewGuid();
                    Pro.Model.Bidding.MFolder aFolder = new Pro.Model.Bidding.MFolder();
                    aFolder.Folderuuid = folderid;
                    aFolder.Serverid = DBKey.UserNameIndex;
                    aFolder.Accountid = _bidding.AccountId;
                    aFolder.Network = 3;
                    aFolder.Pause = 0;
                    aFolder.Name = _bidding.FolderName;
                    aFolder.CreateTime = DateTime.Now;
                    aFolder.UpdateTime = DateTime.Now;
                    if (BFolder.Insert(aDBKeyBid, aFolder) <= 0)
                    {
                        folderid = string.Empty;
                    }
                }
                if (!string.IsNullOrEmpty(folderid))//文件夹不为空
                {//创建关系表
                    List<MFolderRelation> FolderRelations = new List<MFolderRelation>();
                    foreach (string kid in _keywordids)
                    {
                        MFolderRelation aFolderRelation = new MFolderRelation();
                        aFolderRelation.keywordid = MyConvert.ToLong(kid);
                        aFolderRelation.Folderuuid = folderid;
                        FolderRelations.Add(aFolderRelation);
                    }
                    BFolderRelation.Insert(aDBKeyBid, FolderRelations);
                    // loadfoldname is non-empty only after a single-bidding edit that had a
                    // folder, so any add into a named folder sets IsFolderNew true. Editing a
                    // bidding loaded from folder "A" and saving to "A" leaves it false; saving to
                    // "B" sets it true.
                    if (loadfoldname.Equals(_bidding.FolderName))
                    {//当加载的文件夹名称与保存的一致时,不允许检测有重名文件夹，用于提示用户立即执行优化
                        Result.IsFolderNew = false;
                    }
                    else
                    {
                        Result.IsFolderNew = true;
                    }
                }
            }
            else
            {
                BFolderRelation.Delete(aDBKeyBid, _keywordids);
            }
        }
        /// <summary>
        /// 修改调价规则
        /// </summary>
        void SaveRuleOption()
        {
            // Applies the validated template to the stored biddings found for Keywrodids, keeping
            // each bidding's uuid, prices, keyword data and pause state, and replacing its
            // schedule, mode, priority and whole rule.
            try
            {
                RegionType aRegionType = (RegionType)ComboBox_RegionType.SelectedItem;
                // Validation runs before the stored biddings are loaded, so bad input throws
                // before any read or write.
                MBidding aBidding = getBiddingRule(true);//新规则

                List<MBidding> bids = BBidding.GetMBiddingByKeywordIds(aDBKeyBid, Keywrodids);//被修改的规则
                List<MBidding> mbs = new List<MBidding>();
                List<string> ids = new List<string>();
                VPlan acPlan = new VPlan();
                acPlan.PlanId = 0;
                MAccount tempAccount = null;
                foreach (MBidding item in bids)
                {
                    // Only biddings in 循环点击 or 单次出价 mode are changed; any others are left out of
                    // the update and out of the folder change.
                    if (item.Ways == EBiddingWays.循环点击 || item.Ways == EBiddingWays.单次出价)
                    {
                        // The plan is cached by CampaignId, with PlanId 0 meaning none loaded yet;
                        // it is read with a key for the bidding's own account rather than the
                        // dialog's key.
                        if (acPlan.PlanId != item.CampaignId || acPlan.PlanId == 0)
                        {
                            DBKey aDBKeyAcc = new DBKey() { Key = item.AccountId.ToString(), Type = DBType.搜狗 };
                            List<VPlan> VPlanList = BPlan.GetListByPlanId(aDBKeyAcc, new string[] { item.CampaignId.ToString() });
                            if (VPlanList != null && VPlanList.Count > 0)
                            {
                                acPlan = VPlanList[0];//当前的移动关键词的计划，用来判断地域信息
                            }
                        }
                        if (tempAccount == null || aDBKey.Key != item.AccountId.ToString())//账户地域信息
                        {
                            DBKey aDBKeyAcc = new DBKey() { Key = item.AccountId.ToString(), Type = DBType.搜狗 };
                            tempAccount = BAccount.GetMAccount(aDBKeyAcc);
                        }
                        ids.Add(item.KeywordId.ToString());
                        // Updated biddings get IsRunAtOnce false, while AddRuleOption gives new
                        // ones true.
                        item.IsRunAtOnce = false;

                        item.EndDate = aBidding.EndDate;
                        item.OptHours = aBidding.OptHours;
                        item.StartDate = aBidding.StartDate;
                        item.IsEnableEstimate = aBidding.IsEnableEstimate;
                        item.UpdateTime = DateTime.Now;
                        item.Ways = aBidding.Ways;

                        // A new rule object with a new Rulesuuid replaces the loaded one; its
                        // fields come from the template, and its region comes from SetRegion for
                        // this bidding's plan or account.
                        item.Rule = new MBiddingRules();
                        item.Rule.Biddinguuid = item.Biddinguuid;
                        item.Rule.Rulesuuid = MyTools.NewGuid();
                        item.Rule.AdRankBegin = aBidding.Rule.AdRankBegin;
                        item.Rule.AdRankEnd = aBidding.Rule.AdRankEnd;
                        item.Rule.BidStepSize = aBidding.Rule.BidStepSize;
                        item.Rule.CreateTime = DateTime.Now;
                        item.Rule.MaxBid = aBidding.Rule.MaxBid;
                        item.Rule.MinBid = aBidding.Rule.MinBid;
                        SetRegion(aRegionType, aBidding, acPlan, tempAccount, item);
                        item.Rule.RivalType = aBidding.Rule.RivalType;
                        item.Rule.RivalUrl = aBidding.Rule.RivalUrl;
                        item.Rule.ScheduleInterval = aBidding.Rule.ScheduleInterval;
                        item.Rule.SeoDomains = aBidding.Rule.SeoDomains;
                        item.Rule.SeoPosition = aBidding.Rule.SeoPosition;
                        item.Rule.SeoStrategy = aBidding.Rule.SeoStrategy;
                        item.Rule.Step = aBidding.Rule.Step;
                        item.Rule.Strategy = aBidding.Rule.Strategy;
                        item.Rule.Type = aBidding.Rule.Type;
                        item.Rule.UpdateTime = DateTime.Now;
                        item.Rule.VirtualHeight = aBidding.Rule.VirtualHeight;
                        item.Rule.VirtualHeightType = aBidding.Rule.VirtualHeightType;

                        mbs.Add(item);
                    }
                }
                if (mbs.Count > 0)
                {
                    // Writes all changed biddings in one batch and records an update event with
                    // their count.
                    BBidding.Update(aDBKeyBid, mbs);

                    #region 用户行为统计
                    MBiddingInfo aMBiddingInfo = new MBiddingInfo();
                    aMBiddingInfo.T = EType.修改;
                    aMBiddingInfo.N = mbs.Count;
                    AnalyticsManager.RecordEvnet(EnumEvnet.BiddingUpdate, MyJson.SerializeObject(aMBiddingInfo));
                    #endregion
                }
                // saveFolder receives only the ids of updated biddings, so skipped biddings keep
                // their folder relation.
                saveFolder(aBidding, ids);
                Result.IsComplete = true;
                DialogResult = true;
                Close();
            }
            catch (BidException ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", System.Windows.MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.系统异常.GetAttachException().Message);
            }
        }

        /// <summary>
        /// 文件夹选择项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Picking the "__newfolder" pseudo entry clears the selection, so no stored folder is
            // chosen and the folder name comes from whatever text is in the box when
            // getBiddingRule reads ComboBox_Folder.Text.
            if (ComboBox_Folder.SelectedValue != null
                && ComboBox_Folder.SelectedValue.ToString() == "__newfolder")
            {
                ComboBox_Folder.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 移动出价方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Radio_MobileOnce_Checked(object sender, RoutedEventArgs e)
        {
            // Runs on both check and uncheck and resets the time control to now through seven days
            // with an empty MBiddingTimeRange, so switching mode discards any schedule already
            // entered; the single-bid flag is passed along.
            DTimeControl_SetRunOnWeek.SetDateTimeRange(DateTime.Now, DateTime.Now.AddDays(7), new MBiddingTimeRange(), Radio_MobileOnce.IsChecked.Value);
            if (Radio_MobileOnce.IsChecked.Value)
            {
                Radio_RunOnWeek.Content = "开始时间设定";
            }
            else
            {
                Radio_RunOnWeek.Content = "周期时间设定";
            }
        }
        #endregion
        #region 虚高相关事件
        /// <summary>
        /// 切换虚高类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_VitrualPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indexes follow the list built in InitLoadingComboBox: 0 NoVirtual disables the value
            // box, whose text get_VirtualPrice then ignores; 1 shows the unit 元 and any other
            // index shows %.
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
        /// 右侧一个排名区间的选定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_right_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A preset's Tag is the first rank of a three-rank window: tag 3 writes 3 and 5. A Tag
            // of 0 changes nothing. Each write raises textbox_right_rank_TextChanged, which sets
            // the preset again from the texts.
            ComboBoxItem aCBItem = ComboBox_right_be.SelectedItem as ComboBoxItem;
            if (aCBItem == null)
            {
                return;
            }
            int num = aCBItem.Tag.ToInt();
            if (num == 0)
            {
                return;
            }
            textbox_right_rank_begin.Text = num.ToString();
            textbox_right_rank_end.Text = (num + 2).ToString();
        }
        /// <summary>
        /// 左侧一个排名区间的选定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboBox_left_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A preset's Tag is the first rank of a two-rank window: tag 2 writes 2 and 3. A Tag
            // of 0 changes nothing, and each write raises textbox_left_rank_TextChanged.
            ComboBoxItem aCBItem = ComboBox_left_be.SelectedItem as ComboBoxItem;
            if (aCBItem == null)
            {
                return;
            }
            int num = aCBItem.Tag.ToInt();
            if (num == 0)
            {
                return;
            }
            textbox_left_rank_begin.Text = num.ToString();
            textbox_left_rank_end.Text = (num + 1).ToString();
        }
        /// <summary>
        /// 右侧排名范围间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void textbox_right_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A span of exactly 2 with begin from 1 to 6 selects preset index begin − 1, e.g.
            // begin 4 and end 6 select index 3; any other pair, including a span of 1, selects
            // index 6.
            int begin = MyConvert.ToInt(textbox_right_rank_begin.Text.Trim());
            int end = MyConvert.ToInt(textbox_right_rank_end.Text.Trim());
            if (end - begin == 2 && begin <= 6 && begin >= 1)
            {
                ComboBox_right_be.SelectedIndex = begin - 1;
            }
            else
            {
                ComboBox_right_be.SelectedIndex = 6;
            }
        }
        /// <summary>
        /// 左侧的排名范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void textbox_left_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A span of exactly 1 with begin from 1 to 3 selects preset index begin − 1, e.g.
            // begin 2 and end 3 select index 1; any other pair selects index 3.
            int begin = MyConvert.ToInt(textbox_left_rank_begin.Text.Trim());
            int end = MyConvert.ToInt(textbox_left_rank_end.Text.Trim());
            if (end - begin == 1 && begin <= 3 && begin >= 1)
            {
                ComboBox_left_be.SelectedIndex = begin - 1;
            }
            else
            {
                ComboBox_left_be.SelectedIndex = 3;
            }
        } 
        #endregion

        /// <summary>
        /// Item of ComboBox_RegionType: Type 0 is the plan-default option and Type 1 the 指定地域
        /// option, which SetRegion and get_bidRegion test; Text is what the box displays.
        /// </summary>
        private class RegionType
        {
            public int Type { set; get; }
            public string Text { set; get; }
        }


    }
}
