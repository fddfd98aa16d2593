/*
 * Shows a dialog that builds automatic bid-adjustment rules for a set of keywords, either creating
 * new bid records or rewriting the rules of existing ones. The constructor stores the caller's
 * key, keyword ids, bids and add/edit flag and wires the control events. On Loaded the folder,
 * strategy, virtual-price, interval and region controls are filled; when editing a single bid, its
 * stored rule is then written back into them. On confirm, getBiddingRule reads and validates every
 * control into one template MBidding. AddRuleOption or SaveRuleOption copies that template onto
 * each keyword, resolves the region through SetRegion, persists the batch and links the keywords
 * to a folder through saveFolder. Validation failures raise BidException and leave the window
 * open; Result tells the caller whether the save completed and whether the folder changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pro.ProjectInterfaces;
using Pro.Common;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Model.Bidding;
using Pro.Model.Analytics;
using Pro.Exceptions;
using Pro.Analytics;
using Pro.Model.Bidding.Enum;
using Pro.API;
using Pro.API.Shenma;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common.Extensions;
using Pro.ProBiddingAd.Shenma.Editor.View;
using MelriRio;
using Pro.Log;


namespace Pro.ProBiddingAd.Shenma.Editor
{
    /// <summary>
    /// BiddingRule.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingRule : FixedWindow
    {
        /// <summary>
        /// Province area code mapped to the province item and its city list. InitLoadingRegions
        /// fills it, and ComboBox_Region_SelectionChanged reads it and reorders each city list in
        /// place.
        /// </summary>
        private Dictionary<string, MRegionProvinceItem> AllRegionDic;
        /// <summary>
        /// Key supplied by the caller. Its Type chooses how InitLoadingRegions groups keywords and
        /// whether AddRuleOption does any work, and its Key is parsed as the account id of the
        /// template rule.
        /// </summary>
        private DBKey aDBKey = new DBKey();
        /// <summary>
        /// Key used for every read and write of bids, rules, folders and folder relations in this
        /// dialog.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Bidding_Shenma };
        /// <summary>
        /// Bids passed in by the caller. In edit mode their count is shown, the first one is
        /// restored into the controls, and all of them are compared for a shared folder.
        /// </summary>
        private List<MBidding> abids = new List<MBidding>();
        /// <summary>
        /// True selects the create path (AddRuleOption) and false the rewrite path
        /// (SaveRuleOption). It also picks the title text and which count is displayed.
        /// </summary>
        private bool isAdd = true;

        /// <summary>
        /// Outcome read by the caller after the window closes: IsComplete for a finished save,
        /// IsFolderNew when the saved folder name differs from the one loaded.
        /// </summary>
        public BiddingRuleResult Result { get; set; }

        /// <summary>
        /// Keyword ids from the caller. The add path loads keywords by them, and the save path
        /// loads the existing bids by them.
        /// </summary>
        private List<string> Keywordids = new List<string>();

        /// <summary>
        /// Province items shown in ComboBox_Region, listed in the enumeration order of
        /// AllRegionDic.
        /// </summary>
        private List<MRegionCodeItem> AllRegionList;
        /// <summary>
        /// Choices for the region-type combo. Loaded always adds Type 0 first; InitLoadingRegions
        /// appends Type 1 only when the keywords share at least one province.
        /// </summary>
        private List<RegionType> regionTypes = new List<RegionType>();

        /// <summary>
        /// Folder name of the single bid being edited, recorded at load. saveFolder compares the
        /// chosen name with it to set Result.IsFolderNew; it stays empty in every other case.
        /// </summary>
        private string loadfoldname = String.Empty;


        /// <summary>
        /// Only stores arguments and wires events here; combos are filled later in the Loaded
        /// handler, so nothing that depends on their items can run yet.
        /// </summary>
        public BiddingRule(DBKey dbkey, List<string> keywrodids, List<MBidding> bids, bool isadd)
        {
            InitializeComponent();
            // Both absolute-rank boxes start checked; editing a single bid may clear one of them
            // from the stored RankType.
            this.CheckBox_AbsoluteRank_Left.IsChecked = true;
            this.CheckBox_AbsoluteRank_Right.IsChecked = true;
            this.isAdd = isadd;
            this.aDBKey = dbkey;
            this.Keywordids = keywrodids;
            this.abids = bids;

            // Result begins as not complete, so closing the window any way other than a successful
            // save reports no change.
            this.Result = new BiddingRuleResult();
            this.Result.IsComplete = false;
            this.Result.IsFolderNew = false;
            //事件
            this.Loaded += new RoutedEventHandler(BiddingRule_Loaded);
            this.Btn_Cancle.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Cancle2.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Sure.Click += new RoutedEventHandler(Btn_Sure_Click);
            this.ComboBox_Folder.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Folder_SelectionChanged);
            this.Radio_Once.Checked += new RoutedEventHandler(Radio_Once_Checked);
            this.Radio_Once.Unchecked += new RoutedEventHandler(Radio_Once_Checked);
            // The handler is attached before this assignment, so Radio_Once_Checked runs at once
            // and sets the initial date range and radio label.
            this.Radio_Once.IsChecked = true;

            this.ComboBox_VitrualPriceType.SelectionChanged += new SelectionChangedEventHandler(ComboBox_VitrualPriceType_SelectionChanged);
            this.ComboBox_right_be.SelectionChanged += new SelectionChangedEventHandler(ComboBox_right_be_SelectionChanged);
            this.ComboBox_left_be.SelectionChanged += new SelectionChangedEventHandler(ComboBox_left_be_SelectionChanged);
            this.textbox_right_rank_begin.TextChanged += textbox_right_rank_TextChanged;
            this.textbox_right_rank_end.TextChanged += textbox_right_rank_TextChanged;
            this.textbox_left_rank_begin.TextChanged += textbox_left_rank_TextChanged;
            this.textbox_left_rank_end.TextChanged += textbox_left_rank_TextChanged;
            this.CheckBox_SaveFolder.Checked += new RoutedEventHandler(CheckBox_SaveFolder_Checked);
            if (!isadd)
            {
                // Edit-mode title text, shown next to the bid count that Loaded writes.
                this.Label_Title_Message.Content = "个调价关键词可以修改规则";
            }




            // Both sliders span -1 to 1; getBiddingRule turns their values into integers with
            // Convert.ToInt32, giving -1, 0 or 1.
            BiddingSpeedSlider_Priority.Minimum = -1;
            BiddingSpeedSlider_Priority.Maximum = 1;
            BiddingSpeedSliderSlider.Minimum = -1;
            BiddingSpeedSliderSlider.Maximum = 1;
        }

        /// <summary>
        /// Preset left ranges: the selected item's Tag is the start rank and the range always
        /// covers three ranks, so Tag 3 writes 3 and 5. A Tag of 0 leaves the text boxes unchanged.
        /// </summary>
        void ComboBox_left_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = this.ComboBox_left_be.SelectedItem as ComboBoxItem;
            if (item == null)
            {
                return;
            }
            int postion = item.Tag.ToInt();
            if (postion == 0)
            {
                return;
            }
            // Writing the start first fires textbox_left_rank_TextChanged against the old end
            // value, so the selection can move briefly before the end write returns it to start -
            // 1.
            this.textbox_left_rank_begin.Text = postion.ToString();
            this.textbox_left_rank_end.Text = (postion + 2).ToString();
        }

        void ComboBox_right_be_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = this.ComboBox_right_be.SelectedItem as ComboBoxItem;
            if (item == null)
            {
                return;
            }
            int postion = item.Tag.ToInt();
            if (postion == 0)
            {
                return;
            }
            this.textbox_right_rank_begin.Text = postion.ToString();
            this.textbox_right_rank_end.Text = (postion + 2).ToString();
        }

        /// <summary>
        /// Maps typed left ranks back to a preset: an end exactly two above a start from 1 to 8
        /// selects index start - 1; anything else selects index 8. For example, 4 and 6 select
        /// index 3, while 4 and 7 select index 8.
        /// </summary>
        void textbox_left_rank_TextChanged(object sender, TextChangedEventArgs e)
        {
            int begin = this.textbox_left_rank_begin.Text.Trim().ToInt();
            int end = this.textbox_left_rank_end.Text.Trim().ToInt();
            if (end - begin == 2 && begin <= 8 && begin >= 1)
            {
                this.ComboBox_left_be.SelectedIndex = begin - 1;
            }
            else
            {
                this.ComboBox_left_be.SelectedIndex = 8;
            }

        }

        /// <summary>
        /// Right-side counterpart of the left mapping, with starts limited to 1 through 6 and index
        /// 6 as the fallback. For example, 2 and 4 select index 1.
        /// </summary>
        void textbox_right_rank_TextChanged(object sender, TextChangedEventArgs e)
        {

            int begin = this.textbox_right_rank_begin.Text.Trim().ToInt();
            int end = this.textbox_right_rank_end.Text.Trim().ToInt();
            if (end - begin == 2 && begin <= 6 && begin >= 1)
            {
                this.ComboBox_right_be.SelectedIndex = begin - 1;
            }
            else
            {
                this.ComboBox_right_be.SelectedIndex = 6;
            }
        }

        /// <summary>
        /// Runs on both Checked and Unchecked, so every toggle resets the schedule control to now
        /// through seven days ahead with an empty time range; the last argument tells the control
        /// whether one-shot mode is active.
        /// </summary>
        void Radio_Once_Checked(object sender, RoutedEventArgs e)
        {
            DTimeControl_SetRunOnWeek.SetDateTimeRange(DateTime.Now, DateTime.Now.AddDays(7), new MBiddingTimeRange(), Radio_Once.IsChecked.Value);
            // The label of the schedule radio follows the mode: a start-time setting for one-shot
            // runs and a periodic setting for loop runs.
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
        /// Choosing the "__newfolder" placeholder clears the selection so the combo text can be
        /// typed freely; saveFolder later creates a folder under whatever name is typed.
        /// </summary>
        void ComboBox_Folder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ComboBox_Folder.SelectedValue != null && ComboBox_Folder.SelectedValue.ToString() == "__newfolder")
            {
                this.ComboBox_Folder.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// The Result flags are set before the save runs. The save paths close the window only on
        /// success; on a BidException the dialog stays open with the message shown.
        /// </summary>
        void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            this.Result.IsComplete = true;
            this.Result.IsFolderNew = false;
            if (this.isAdd)
            {
                AddRuleOption();
            }
            else
            {
                SaveRuleOption();
            }
        }

        /// <summary>
        /// Cancel and the second cancel button share this handler: the result is marked incomplete
        /// and the window closes without writing anything.
        /// </summary>
        void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Result.IsComplete = false;
            this.Result.IsFolderNew = false;
            this.Close();
        }

        /// <summary>
        /// Order matters here: the folder and option combos and the region lists must be filled
        /// before the stored rule is restored, because the restore selects items that already exist
        /// in them.
        /// </summary>
        void BiddingRule_Loaded(object sender, RoutedEventArgs e)
        {
            // Tab index 1 is the left/search tab by the mapping used below, so a new rule defaults
            // to that target.
            this.TabControl_Target.SelectedIndex = 1;
            if (this.isAdd)
            {
                this.Label_keyword_num.Content = Keywordids.Count;
            }
            else
            {
                this.Label_keyword_num.Content = abids.Count;
            }
            // Fills the folder list with the "__newfolder" placeholder appended at the end.
            this.InitLoadingFolder();
            this.InitLoadingComboBox();
            regionTypes.Add(new RegionType()
            {
                Text = "推广计划默认地域",
                Type = 0
            });
            // Binds the type list now; InitLoadingRegions may append the specified-region type
            // afterwards.
            ComboBox_RegionType.ItemsSource = regionTypes;
            ComboBox_RegionType.DisplayMemberPath = "Text";
            ComboBox_RegionType.SelectedValuePath = "Type";
            ComboBox_RegionType.SelectedIndex = 0;
            ComboBox_RegionType.SelectionChanged += new SelectionChangedEventHandler(ComboBox_RegionType_SelectionChanged);
            // Province and city pickers stay hidden until region type 1 is chosen.
            ComboBox_Region.Visibility = Visibility.Collapsed;
            ComboBox_RegionCity.Visibility = Visibility.Collapsed;
            // Loads the common regions of the selected keywords, fills the province combo and may
            // add region type 1.
            if (!InitLoadingRegions(abids))
            {
                this.Result.IsComplete = false;
                this.Result.IsFolderNew = false;
                this.myDockPanel1.Visibility = Visibility.Visible;
                this.myDockPanel2.Visibility = Visibility.Collapsed;
            }
            // Editing exactly one bid reloads the bid and its rule from the bidding store by its
            // uuid, so the controls show stored values rather than the values passed in.
            if (!this.isAdd && abids.Count == 1)
            {
                MBidding bidding = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                MBiddingRules rule = BBiddingRules.GetMBiddingRules(aDBKeyBid, bidding.Biddinguuid);
                if (rule != null)
                {
                    // Loop bids restore the loop radio and the interval text; one-shot bids
                    // restore the once radio, which also resets the schedule control.
                    switch (bidding.Ways)
                    {
                        case EBiddingWays.Loop:
                            this.Radio_Loop.IsChecked = true;
                            this.ComboBox_Loop.Text = rule.ScheduleInterval.ToString();
                            break;
                        case EBiddingWays.Once:
                            this.Radio_Once.IsChecked = true;
                            break;
                        default:
                            break;
                    }
                    // Rule type to tab: NONE 0, left types 1, right types 2, monitoring 3. Equal
                    // start and end ranks mean a fixed position, selected at combo index start -
                    // 1; otherwise the range radio is set and the two ranks are written as text.
                    switch (rule.Type)
                    {
                        case EBiddingRulesType.NONE:
                            this.TabControl_Target.SelectedIndex = 0;
                            break;
                        case EBiddingRulesType.LEFTANDSEARCH:
                        case EBiddingRulesType.LEFTANDSEARCH_SPACE:
                            this.TabControl_Target.SelectedIndex = 1;
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                this.Radio_LeftFixPostion.IsChecked = true;
                                this.combobox_left_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else
                            {
                                // The preset combo is set to the custom index first; the text
                                // writes that follow then fire the text handler, which reselects a
                                // preset if the range matches one.
                                this.ComboBox_left_be.SelectedIndex = 8;
                                this.Radio_LeftSpacePostion.IsChecked = true;
                                this.textbox_left_rank_begin.Text = rule.AdRankBegin.ToString();
                                this.textbox_left_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            this.CheckBox_AbsoluteRank_Left.IsChecked =  rule.RankType == ((int)RankType.Absolute);
                            break;
                        case EBiddingRulesType.RIGHT:
                        case EBiddingRulesType.RIGHT_SPACE:
                            this.TabControl_Target.SelectedIndex = 2;
                            if (rule.AdRankBegin == rule.AdRankEnd)
                            {
                                this.Radio_RightFixPostion.IsChecked = true;
                                this.combobox_right_rank.SelectedIndex = rule.AdRankBegin - 1;
                            }
                            else
                            {
                                this.ComboBox_right_be.SelectedIndex = 8;
                                this.Radio_RightSpacePostion.IsChecked = true;
                                this.textbox_right_rank_begin.Text = rule.AdRankBegin.ToString();
                                this.textbox_right_rank_end.Text = rule.AdRankEnd.ToString();
                            }
                            this.CheckBox_AbsoluteRank_Right.IsChecked = rule.RankType == ((int)RankType.Absolute);
                            break;
                        case EBiddingRulesType.MONITORING:
                            this.TabControl_Target.SelectedIndex = 3;
                            break;
                    }
                    // Prices are shown with two decimals, the same precision get_MinPrice and
                    // get_MaxPrice round to.
                    this.MyTextBox_MaxPrice.Text = rule.MaxBid.ToString("f2");
                    this.MyTextBox_MinPrice.Text = rule.MinBid.ToString("f2");

                    //处理城市数据
                    string newCode = rule.Region.Substring(rule.Region.Length - 3);
                    // A region code ending in "000" is matched directly against the province list.
                    // Any other code is treated as a city: its province code is formed by
                    // replacing the last three characters with "000", so a code ending in 123
                    // looks for the same prefix ending in 000. The code needs at least three
                    // characters here.
                    if (newCode == "000")
                    {
                        //本省会
                        foreach (MRegionCodeItem item in ComboBox_Region.Items)
                        {
                            if (item.areacode == rule.Region)
                            {
                                ComboBox_Region.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        //城市
                        string pcode = rule.Region.Substring(0, rule.Region.Length - 3) + "000";
                        // The province must be selected before the city search, because selecting
                        // it fires ComboBox_Region_SelectionChanged, which fills
                        // ComboBox_RegionCity with that province's cities.
                        foreach (MRegionCodeItem item in ComboBox_Region.Items)
                        {
                            if (item.areacode == pcode)
                            {
                                ComboBox_Region.SelectedItem = item;
                                break;
                            }
                        }
                        foreach (MRegionCodeItem item in ComboBox_RegionCity.Items)
                        {
                            if (item.areacode == rule.Region)
                            {
                                ComboBox_RegionCity.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    // Stored RegionType 0 or 1 maps directly to the combo index; other values
                    // leave the default selection.
                    if (rule.RegionType == 0)
                    {
                        ComboBox_RegionType.SelectedIndex = 0;
                    }
                    else if (rule.RegionType == 1)
                    {
                        ComboBox_RegionType.SelectedIndex = 1;
                    }
                }
                // Matches the stored strategy against each KeyValue key; with no stored rule
                // nothing matches and the first strategy stays selected.
                foreach (KeyValue item in ComboBox_Strategy.Items)
                {
                    if (rule != null && (EBiddingRulesStrategy)item.Key == rule.Strategy)
                    {
                        ComboBox_Strategy.SelectedItem = item;
                        break;
                    }
                }
                // The enum estimate setting and the priority feed the -1 to 1 sliders as numbers.
                this.BiddingSpeedSliderSlider.Value = (int)bidding.IsEnableEstimate;
                this.BiddingSpeedSlider_Priority.Value = bidding.Priority;
                // Fixed-price virtual height is shown as the stored amount; rate virtual height is
                // stored as a fraction and shown as a whole percent, so 0.15 is shown as "15".
                foreach (KeyValue item in ComboBox_VitrualPriceType.Items)
                {
                    if (rule != null && (int)item.Key == rule.VirtualHeightType)
                    {
                        this.ComboBox_VitrualPriceType.SelectedItem = item;
                        if (EVirtualType.VirtualPrice == (EVirtualType)(int)rule.VirtualHeightType)
                        {
                            this.TextBox_VitrualPriceValue.Text = rule.VirtualHeight.ToString("f2");
                        }
                        else if (EVirtualType.VirtualRate == (EVirtualType)(int)rule.VirtualHeightType)
                        {
                            this.TextBox_VitrualPriceValue.Text = (rule.VirtualHeight*100).ToString("f0");
                        }
                        break;
                    }
                }

                // A null OptHours means no weekly window, matching the null that getBiddingRule
                // writes when run-on-time is chosen.
                if (bidding.OptHours == null)
                {
                    this.Radio_RunOnTime.IsChecked = true;
                }
                else
                {
                    this.Radio_RunOnWeek.IsChecked = true;
                    DTimeControl_SetRunOnWeek.SetDateTimeRange(bidding.StartDate, bidding.EndDate, bidding.OptHours, Radio_Once.IsChecked.Value);
                }


                // The folder is looked up by keyword id. A non-empty name checks the save box,
                // fills the combo text and records the name so saveFolder can tell whether it
                // changed.
                var keywordid = bidding.KeywordId;
                string foldername = BFolderRelation.FolderName(this.aDBKeyBid, keywordid);
                if (!string.IsNullOrEmpty(foldername))
                {
                    this.CheckBox_SaveFolder.IsChecked = true;
                    this.ComboBox_Folder.Text = foldername;
                    this.loadfoldname = foldername;
                }

            }
            else if (!this.isAdd && abids.Count > 1)
            {
                //判断都在同一个文件夹
                MBidding bidding = BBidding.GetMBidding(aDBKeyBid, abids[0].Biddinguuid);
                // With several bids, each bid's folder is compared with the first one's, and the
                // first difference shows Label_Diff. Comparison is plain string inequality, so a
                // null name and an empty name count as different.
                var keywordid = bidding.KeywordId;
                string foldername = BFolderRelation.FolderName(this.aDBKeyBid, keywordid);
                for (int index = 1; index < abids.Count; index++)
                {
                    MBidding biddingLoop = BBidding.GetMBidding(aDBKeyBid, abids[index].Biddinguuid);
                    var keywordidLoop = biddingLoop.KeywordId;
                    string foldernameLoop = BFolderRelation.FolderName(this.aDBKeyBid, keywordidLoop);
                    if (foldername != foldernameLoop)
                    {
                        this.Label_Diff.Visibility = Visibility.Visible;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checking the save-folder box hides the mixed-folder warning, since saving will place all
        /// keywords in one folder.
        /// </summary>
        void CheckBox_SaveFolder_Checked(object sender, RoutedEventArgs e)
        {
            if (this.Label_Diff.Visibility == Visibility.Visible)
            {
                this.Label_Diff.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Type 1 shows the province and city pickers; type 0 and any other value hide them, and
        /// get_bidRegion then returns an empty region.
        /// </summary>
        void ComboBox_RegionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RegionType region = ComboBox_RegionType.SelectedItem as RegionType;
            switch (region.Type)
            {
                case 0:
                default:
                    ComboBox_Region.Visibility = Visibility.Collapsed;
                    ComboBox_RegionCity.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    ComboBox_Region.Visibility = Visibility.Visible;
                    ComboBox_RegionCity.Visibility = Visibility.Visible;
                    break;
            }
        }


        #region [Init]

        /// <summary>
        /// Binds folder uuid as value and name as text, then adds the "__newfolder" placeholder
        /// last. When no folder exists the placeholder is the first item, so selecting index 0
        /// triggers the handler that clears the selection again. A null list leaves the combo
        /// empty.
        /// </summary>
        private void InitLoadingFolder()
        {
            this.ComboBox_Folder.SelectedValuePath = EFolder.folderuuid.ToString();
            this.ComboBox_Folder.DisplayMemberPath = EFolder.name.ToString();
            BFolder bFolder = new BFolder();
            List<MFolder> list = bFolder.GetList(this.aDBKeyBid);
            if (list != null)
            {
                MFolder folder = new MFolder();
                folder.Folderuuid = "__newfolder";
                folder.Name = "新增调价文件夹";
                folder.IsNewFolder = true;
                list.Add(folder);
                this.ComboBox_Folder.ItemsSource = list;
                if (this.ComboBox_Folder.Items.Count > 0)
                {
                    this.ComboBox_Folder.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Every path shown returns true; the method fills AllRegionDic and AllRegionList and adds
        /// region type 1 when at least one province is shared.
        /// </summary>
        private bool InitLoadingRegions(List<MBidding> bids)
        {
            this.ComboBox_Region.SelectedValuePath = "areacode";
            this.ComboBox_Region.DisplayMemberPath = "areaname";
            this.ComboBox_RegionCity.SelectedValuePath = "areacode";
            this.ComboBox_RegionCity.DisplayMemberPath = "areaname";
            // The handler is attached before ItemsSource and SelectedIndex are set at the end, so
            // selecting the first province also fills the city combo.
            ComboBox_Region.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Region_SelectionChanged);

            Dictionary<long, List<string>> aDic = new Dictionary<long, List<string>>();

            // Builds a map from account id to the keyword ids whose common regions are looked up.
            // Account keys (the keyword page's tree key) use the dialog's own key, bidding keys group the bids by account,
            // and any other type leaves the map empty.
            switch (this.aDBKey.Type)
            {
                case DBType.Bidding:
                    // An account key holds all caller keyword ids under the account id parsed from
                    // the key.
                    aDic[this.aDBKey.Key.ToLong()] = Keywordids;
                    break;
                case DBType.Bidding_Shenma:
                    // Groups bids by account: bids (account 1, keyword 10), (1, 11) and (2, 20)
                    // give {1: ["10", "11"], 2: ["20"]}.
                    foreach (MBidding item in bids)
                    {
                        if (aDic.ContainsKey(item.AccountId))
                        {
                            aDic[item.AccountId].Add(item.KeywordId.ToString());
                        }
                        else
                        {
                            aDic[item.AccountId] = new List<string> { item.KeywordId.ToString() };
                        }
                    }
                    break;
                default:
                    break;
            }
            //拿到共用的所有的地域
            this.AllRegionDic = BiddingGetPlanRegions.GetRegionsByKeywordid(aDic);
            // Flattens the dictionary values to their province items for display; the city lists
            // stay in the dictionary for the selection handler.
            this.AllRegionList = new List<MRegionCodeItem>();
            foreach (string key in this.AllRegionDic.Keys)
            {
                AllRegionList.Add(this.AllRegionDic[key].ProvinceItem);
            }
            // With no shared province, the specified-region type is never offered and the province
            // combo keeps no items.
            if (AllRegionList.Count > 0)
            {
                regionTypes.Add(new RegionType()
                {
                    Text = "指定地域",
                    Type = 1
                });
            }
            else
            {
                return true;
            }
            this.ComboBox_Region.ItemsSource = AllRegionList;
            this.ComboBox_Region.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Fills the strategy, virtual-price and interval combos; index 0 of the first two selects
        /// monitor-only and no virtual height, the defaults for a new rule.
        /// </summary>
        private void InitLoadingComboBox()
        {
            List<KeyValue> list = new List<KeyValue>();
            KeyValue keyvalue = new KeyValue();
            keyvalue.Key = EBiddingRulesStrategy.MonitorOnly;
            keyvalue.Value = EBiddingRulesStrategy.MonitorOnly.GetAttachBinderData();
            list.Add(keyvalue);
            KeyValue keyvalue1 = new KeyValue();
            keyvalue1.Key = EBiddingRulesStrategy.StrategyRank;
            keyvalue1.Value = EBiddingRulesStrategy.StrategyRank.GetAttachBinderData();
            list.Add(keyvalue1);

            KeyValue keyvalue2 = new KeyValue();
            keyvalue2.Key = EBiddingRulesStrategy.StrategyQuality;
            keyvalue2.Value = EBiddingRulesStrategy.StrategyQuality.GetAttachBinderData();
            list.Add(keyvalue2);
            this.ComboBox_Strategy.ItemsSource = list;
            // Each KeyValue pairs an enum as Key with its attached display text as Value; the Key
            // is what getBiddingRule and the restore code compare against.
            this.ComboBox_Strategy.SelectedValue = "Key";
            this.ComboBox_Strategy.DisplayMemberPath = "Value";
            this.ComboBox_Strategy.SelectedIndex = 0;

            List<KeyValue> list2 = new List<KeyValue>();

            KeyValue keyvalue3 = new KeyValue();
            keyvalue3.Key = EVirtualType.NoVirtual;
            keyvalue3.Value = EVirtualType.NoVirtual.GetAttachBinderData();
            list2.Add(keyvalue3);
            KeyValue keyvalue4 = new KeyValue();
            keyvalue4.Key = EVirtualType.VirtualPrice;
            keyvalue4.Value = EVirtualType.VirtualPrice.GetAttachBinderData();
            list2.Add(keyvalue4);
            KeyValue keyvalue5 = new KeyValue();
            keyvalue5.Key = EVirtualType.VirtualRate;
            keyvalue5.Value = EVirtualType.VirtualRate.GetAttachBinderData();
            list2.Add(keyvalue5);
            this.ComboBox_VitrualPriceType.ItemsSource = list2;
            this.ComboBox_VitrualPriceType.SelectedValue = "Key";
            this.ComboBox_VitrualPriceType.DisplayMemberPath = "Value";
            this.ComboBox_VitrualPriceType.SelectedIndex = 0;
            // Interval presets in minutes, all within the 5 to 300 range checked by
            // get_scheduleInterval. The last entry is free text: left unedited it fails the
            // integer parse and raises a BidException.
            this.ComboBox_Loop.Items.Add("120");
            this.ComboBox_Loop.Items.Add("60");
            this.ComboBox_Loop.Items.Add("30");
            this.ComboBox_Loop.Items.Add("15");
            this.ComboBox_Loop.Items.Add("10");
            this.ComboBox_Loop.Items.Add("5");
            this.ComboBox_Loop.Items.Add("自定义");
            // Index 2 is "30", the same value get_scheduleInterval returns when loop mode is off.
            this.ComboBox_Loop.SelectedIndex = 2;
        }

        /// <summary>
        /// Moves the provincial capital to the front of the city list, or just after a leading "全部"
        /// entry, then shows that list. For example, [全部, A, Cap] becomes [全部, Cap, A]. The list in
        /// AllRegionDic is changed in place, so selecting the same province again removes and
        /// reinserts the capital at the same spot.
        /// </summary>
        void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MRegionCodeItem model = ComboBox_Region.SelectedItem as MRegionCodeItem;

            if (model == null)
            {
                return;
            }
            // A selected province missing from the dictionary leaves the city combo as it is.
            if (!this.AllRegionDic.ContainsKey(model.areacode))
            {
                return;
            }
            if (this.AllRegionDic[model.areacode].CityItems.Count > 0)
            {
                this.ComboBox_RegionCity.IsEnabled = true;
                MRegionCodeItem provincial_capital_item = this.AllRegionDic[model.areacode].CityItems.Find(p => MyTools.ProvincialCapital.ContainsValue(p.areaname));
                if (provincial_capital_item != null)
                {
                    this.AllRegionDic[model.areacode].CityItems.Remove(provincial_capital_item);
                    if (this.AllRegionDic[model.areacode].CityItems.Count > 0)
                    {
                        if (this.AllRegionDic[model.areacode].CityItems[0].areaname == "全部")
                        {
                            this.AllRegionDic[model.areacode].CityItems.Insert(1, provincial_capital_item);
                        }
                        else
                        {
                            this.AllRegionDic[model.areacode].CityItems.Insert(0, provincial_capital_item);
                        }
                    }
                    else
                    {
                        this.AllRegionDic[model.areacode].CityItems.Insert(0, provincial_capital_item);
                    }
                }
                this.ComboBox_RegionCity.ItemsSource = this.AllRegionDic[model.areacode].CityItems;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                // A province with no cities gets a single disabled placeholder without an area
                // code, so get_bidRegion falls back to the province code.
                this.ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "无" } };
                this.ComboBox_RegionCity.IsEnabled = false;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Indices follow the order of the virtual-price list: 0 hides the value box, 1 is an
        /// amount in yuan, 2 a percentage. The unit label follows the choice.
        /// </summary>
        void ComboBox_VitrualPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.TextBox_VitrualPriceValue.Visibility = Visibility.Visible;
            if (ComboBox_VitrualPriceType.SelectedIndex == 0)
            {
                this.TextBox_VitrualPriceValue.IsEnabled = false;
                this.TextBox_VitrualPriceValue.Visibility = Visibility.Hidden;
                Labbel_Virtual.Content = null;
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
        #endregion
        /// <summary>
        /// Region choice for the type combo: Type 0 derives the region from the plan or account in
        /// SetRegion, and Type 1 uses the province or city picked in the dialog.
        /// </summary>
        class RegionType
        {
            public int Type { get; set; }
            public string Text { get; set; }
        }
        #region[Get]
        /// <summary>
        /// Returns an empty string for type 0. Otherwise a province is required; the selected city
        /// is used when it has an area code, and the province code is used when it does not, as
        /// with the placeholder city.
        /// </summary>
        private string get_bidRegion()
        {
            RegionType typemodel = ComboBox_RegionType.SelectedItem as RegionType;
            if (typemodel != null)
            {
                if (typemodel.Type == 0)
                {
                    return string.Empty;
                }
            }
            // An empty province combo means the selected keywords share no delivery region, so the
            // rule cannot be sampled.
            if (ComboBox_Region.SelectedItem == null || ComboBox_Region.Text == string.Empty)
            {
                throw new BidException("对不起，采样地域不能为空，请重新选择或分计划添加关键词！当前选择关键词没有共同的投放地区！");
            }
            MRegionCodeItem regionCity_Item = null;
            if (this.ComboBox_RegionCity.Items.Count > 0)
            {
                regionCity_Item = this.ComboBox_RegionCity.SelectedItem as MRegionCodeItem;
            }
            if (regionCity_Item == null || string.IsNullOrEmpty(regionCity_Item.areacode))
            {
                regionCity_Item = this.ComboBox_Region.SelectedItem as MRegionCodeItem;
            }
            if (regionCity_Item == null)
            {
                new BidException("采样地域获取失败！");
            }
            return regionCity_Item.areacode;
        }

        /// <summary>
        /// Parses the minimum price, requires 0.1 to 999.99 inclusive and rounds to two places with
        /// the default to-even rule, so "0.125" becomes 0.12.
        /// </summary>
        private double get_MinPrice()
        {
            double minprice = 0.1;
            if (!double.TryParse(this.MyTextBox_MinPrice.Text.Trim(), out minprice))
            {
                throw new BidException("最小价格输入不正确");
            }
            else if (minprice > 999.99 || minprice < 0.1)
            {
                throw new BidException("最小出价超出 0.1~999.99 正常范围");
            }
            minprice = Math.Round(minprice, 2);
            return minprice;
        }

        /// <summary>
        /// Applies the same parse and range checks as the minimum, then requires the maximum to be
        /// no lower than the rounded minimum. Because get_MinPrice runs inside this check, a bad
        /// minimum is reported while reading the maximum. For example, max 5 with min 6 reports a
        /// limit of 6.00.
        /// </summary>
        private double get_MaxPrice()
        {
            double maxprice = 0;
            if (!double.TryParse(this.MyTextBox_MaxPrice.Text.Trim(), out maxprice))
            {
                throw new BidException("最高出价输入不正确");
            }
            else if (maxprice > 999.99 || maxprice < 0.1)
            {
                throw new BidException("最高出价超出0.1~999.99正常范围");
            }
            else if (maxprice < get_MinPrice())
            {
                throw new BidException("最高出价不能小于 " + get_MinPrice().ToString("f2"));
            }
            maxprice = Math.Round(maxprice, 2);
            return maxprice;
        }

        /// <summary>
        /// The interval is checked only in loop mode, within 5 to 300 minutes inclusive; one-shot
        /// mode returns 30 without reading the combo.
        /// </summary>
        private int get_scheduleInterval()
        {
            int scheduleInterval = 30;
            if (this.Radio_Loop.IsChecked.Value)
            {
                if (!int.TryParse(this.ComboBox_Loop.Text.Trim(), out scheduleInterval))
                {
                    throw new BidException("运行间隔输入不正确");
                }
                else if (scheduleInterval > 300 || scheduleInterval < 5)
                {
                    throw new BidException("运行间隔超出正常范围5~300分钟");
                }
            }
            return scheduleInterval;
        }
        /// <summary>
        /// No virtual height returns 0 without reading the text. A fixed amount must satisfy 0 &lt;
        /// value ≤ 100; a rate is a percentage with 1 &lt; value ≤ 100, so 1 is rejected and 1.5
        /// accepted. getBiddingRule divides the rate by 100 afterwards.
        /// </summary>
        private double get_VirtualPrice(EVirtualType VirtualType)
        {
            string VirtualPrice = TextBox_VitrualPriceValue.Text.Trim();
            double virtual_price = 0;

            if (VirtualType == EVirtualType.NoVirtual)
            {
                return virtual_price;
            }
            if (!double.TryParse(VirtualPrice.Trim(), out virtual_price))
            {
                throw new BidException("虚高价格输入不正确");
            }

            if (VirtualType == EVirtualType.VirtualPrice)
            {
                if (virtual_price > 100)
                {
                    throw new BidException("固定加价价格不能大于100元");
                }
                else if (virtual_price <= 0)
                {
                    throw new BidException("固定加价价格必须在0元以上");
                }
            }
            if (VirtualType == EVirtualType.VirtualRate)
            {
                if (virtual_price > 100)
                {
                    throw new BidException("比例加价不能大于100%");
                }
                else if (virtual_price <= 1)
                {
                    throw new BidException("比例加价必须在1%以上");
                }
            }
            return virtual_price;
        }
        #endregion

        #region [Add Rule]
        /// <summary>
        /// Works only when the dialog key is of type Bidding; for any other type nothing is written
        /// and the window stays open. The template is built first, so every validation error stops
        /// before any store access.
        /// </summary>
        private void AddRuleOption()
        {
            try
            {
                //拷贝计划下
                if (this.aDBKey.Type == DBType.Bidding)
                {
                    MBidding modelRule = getBiddingRule(true);
                    RegionType regiontype = ComboBox_RegionType.SelectedItem as RegionType;
                    // Loads the selected keywords with their plan, group, price backup and region
                    // data; each one becomes a new bid record.
                    List<VKeyWord> list = BKeyWord.GetBiddingList(this.aDBKey, Keywordids);
                    List<MBidding> newRuleList = new List<MBidding>();
                    List<string> modifyKeys = new List<string>();
                    //尝试计划层地域设置
                    VPlan tempPlan = new VPlan();
                    tempPlan.Planuuid = string.Empty;
                    MAccount tempAccount = null;
                    foreach (var item in list)
                    {
                        // The plan is fetched again only when the plan uuid changes or is still
                        // empty, so consecutive keywords from the same plan share one lookup. If
                        // the lookup finds nothing, tempPlan keeps its previous value.
                        if (tempPlan.Planuuid != item.Planuuid || String.IsNullOrEmpty(tempPlan.Planuuid))
                        {
                            List<VPlan> plans = BPlan.GetListByPlanId(aDBKey, item.PlanID.ToString());
                            if (plans != null && plans.Count > 0)
                            {
                                tempPlan = plans[0];
                            }
                        }
                        // The condition compares the dialog's key field with the keyword's
                        // account; the key declared inside the block is a separate plan-typed key
                        // used only for the account lookup.
                        if (tempAccount == null || (aDBKey.Key != item.AccountID.ToString()))
                        {
                            DBKey aDBKey = new DBKey() { Key = item.AccountID.ToString(), Type = DBType.Plan_Shenma };
                            tempAccount = BAccount.GetMAccount(aDBKey);
                        }

                        // Collected ids are later passed to saveFolder so every new record joins
                        // the chosen folder.
                        modifyKeys.Add(item.KeyWordID.ToString());

                        MBidding _m = new MBidding();
                        // New records run immediately; the save path sets this to false for
                        // rewritten records.
                        _m.IsRunAtOnce = true;
                        ///主键赋值
                        _m.Biddinguuid = MyTools.NewGuid();

                        // The account id comes from the template, meaning the dialog key, not from
                        // the keyword row.
                        _m.AccountId = modelRule.AccountId;
                        _m.AdGroupId = item.GroupID;
                        _m.AdGroupName = item.VGroupName;
                        _m.BiddingPause = modelRule.BiddingPause;
                        _m.BiddingStatus = modelRule.BiddingStatus;
                        _m.Campaign = item.VPlanName;
                        ///计划ID改变
                        _m.CampaignId = item.PlanID;


                        _m.ClientID = modelRule.ClientID;
                        _m.IsEnableEstimate = modelRule.IsEnableEstimate;
                        _m.CreateTime = DateTime.Now;
                        _m.Priority = modelRule.Priority;

                        //新创建要恢复 出价备份
                        if (item.PriceBackup > 0)
                        {
                            // A positive backup price takes precedence, restoring the price saved
                            // before bidding; otherwise the group price is the start.
                            _m.CurrentPrice = item.PriceBackup;
                        }
                        else
                        {
                            _m.CurrentPrice = item.GroupPrice;
                        }
                        _m.EndDate = modelRule.EndDate;
                        _m.Keyword = item.KeyWord;
                        ///关键词ID
                        _m.KeywordId = item.KeyWordID;

                        // The pause backup is converted to int and then to bool; match type and
                        // online status come from the backup and status fields.
                        _m.KeywordPause = Convert.ToInt32(item.PauseBackup).ToBool();
                        _m.KeywordStatus = (int)item.OnlineStatus;
                        _m.MatchType = (int)item.MatchTypeBackup;
                        _m.Network = DBType.Plan_Shenma;
                        _m.OptHours = modelRule.OptHours;
                        _m.Priority = modelRule.Priority;
                        _m.QualityScope = item.Quality.ToInt();

                        ///地域（最终）
                        _m.Region = item.Regions;

                        // Server index shared by all records created in this session, also used
                        // for new folders.
                        _m.ServiceId = DBKey.UserNameIndex;
                        _m.StartDate = modelRule.StartDate;
                        _m.UpdateTime = DateTime.Now;
                        _m.Visiturl = item.Url;
                        _m.Ways = modelRule.Ways;
                        _m.MobileQuality = item.MobileQuality;
                        // The ratio as converted is also kept on the record; the mobile price
                        // below depends on it.
                        _m.PriceRatio = Convert.ToDouble(item.VPriceRatio);
                        if (_m.PriceRatio == 0)
                            _m.PriceRatio = 1;
                        // The mobile price is the PC price times the ratio, rounded half away from
                        // zero to cents. For example, 1.00 × 1.5 gives 1.50. A ratio of 0 counts as 1.
                        _m.MobilePrice = Math.Round(_m.CurrentPrice * _m.PriceRatio, 2, MidpointRounding.AwayFromZero);
                        // Initial prices record the starting point of the PC and mobile prices at
                        // creation time.
                        _m.InitPrice = _m.CurrentPrice;
                        _m.InitMobilePrice = _m.MobilePrice;
                        // Every record gets its own rule object with a fresh rule uuid tied to the
                        // new bid uuid; the field values come from the template rule.
                        _m.Rule = new MBiddingRules();
                        //主键赋值
                        _m.Rule.Biddinguuid = _m.Biddinguuid;
                        _m.Rule.Rulesuuid = MyTools.NewGuid();
                        _m.Rule.AdRankBegin = modelRule.Rule.AdRankBegin;
                        _m.Rule.AdRankEnd = modelRule.Rule.AdRankEnd;
                        _m.Rule.BidStepSize = modelRule.Rule.BidStepSize;
                        _m.Rule.CreateTime = DateTime.Now;

                        _m.Rule.MaxBid = modelRule.Rule.MaxBid;
                        _m.Rule.MinBid = modelRule.Rule.MinBid;

                        // SetRegion writes only the rule's RegionType and Region, using the plan
                        // and account cached for this keyword.
                        SetRegion(regiontype, modelRule, tempPlan, tempAccount, _m);
                        _m.Rule.RivalType = modelRule.Rule.RivalType;
                        _m.Rule.RivalUrl = modelRule.Rule.RivalUrl;
                        _m.Rule.ScheduleInterval = modelRule.Rule.ScheduleInterval;
                        _m.Rule.SeoDomains = modelRule.Rule.SeoDomains;
                        _m.Rule.SeoPosition = modelRule.Rule.SeoPosition;
                        _m.Rule.SeoStrategy = modelRule.Rule.SeoStrategy;
                        _m.Rule.Step = modelRule.Rule.Step;
                        _m.Rule.Strategy = modelRule.Rule.Strategy;
                        _m.Rule.Type = modelRule.Rule.Type;
                        _m.Rule.UpdateTime = DateTime.Now;

                        _m.Rule.VirtualHeight = modelRule.Rule.VirtualHeight;
                        _m.Rule.VirtualHeightType = modelRule.Rule.VirtualHeightType;

                        _m.Rule.RankType = modelRule.Rule.RankType;

                        // The keyword id to bid uuid registration happens inside the loop, before
                        // the batch insert below.
                        BiddinguuidManager.DicAdd(_m.KeywordId.ToString(), _m.Biddinguuid);
                        newRuleList.Add(_m);
                    }
                    // All records are inserted as one batch, and the analytics event is sent only
                    // when there is at least one.
                    if (newRuleList.Count > 0)
                    {
                        BBidding.Insert(aDBKeyBid, newRuleList);
                        MBiddingInfo mi = new MBiddingInfo();
                        mi.T = Pro.Model.Analytics.EType.add;
                        mi.N = newRuleList.Count;

                        AnalyticsManager.RecordEvnet(EnumEvnet.bid_rule_add, MyJson.SerializeObject(mi));
                    }
                    // Folder links are written even when no keyword loaded; then the dialog closes
                    // with a true DialogResult.
                    saveFolder(modelRule, modifyKeys);
                    this.Result.IsComplete = true;
                    this.DialogResult = true;
                    this.Close();
                }
            }
            catch (BidException ex)
            {
                // BidException carries a message meant for the user and shows it as written; any
                // other exception is logged and replaced with the generic add-rule failure text.
                MyLog.BiddingShenma.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.AddRuleFailure.GetAttachException().Message);
            }
        }
        #endregion

        #region [Save Rule]
        /// <summary>
        /// Rewrites existing bids for the caller's keyword ids. Only schedule dates and hours, run
        /// mode, estimate setting, priority and a newly built rule are replaced; account, prices,
        /// pause state and keyword fields keep their stored values.
        /// </summary>
        private void SaveRuleOption()
        {
            try
            {
                RegionType regiontype = ComboBox_RegionType.SelectedItem as RegionType;
                // The template is built with isAddTask true, but this path copies no pause state
                // from it.
                MBidding modelRule = getBiddingRule(true);
                List<MBidding> bidings = BBidding.GetMBiddingByKeywordIds(this.aDBKeyBid, Keywordids);
                List<MBidding> newRuleList = new List<MBidding>();
                List<string> modifyKeys = new List<string>();
                //尝试计划层地域设置
                VPlan tempPlan = new VPlan();
                tempPlan.PlanId = 0;
                MAccount tempAccount = null;
                foreach (MBidding _m in bidings)
                {
                    // Only loop and one-shot bids are rewritten; bids with any other run mode are
                    // skipped and left out of the folder update.
                    if (_m.Ways == EBiddingWays.Loop || _m.Ways == EBiddingWays.Once)
                    {
                        // Plans are cached by id, with 0 meaning nothing has been loaded yet; the
                        // lookup uses a plan key built from the bid's own account.
                        if (tempPlan.PlanId != _m.CampaignId || tempPlan.PlanId == 0)
                        {
                            List<VPlan> plans = BPlan.GetListByPlanId(new DBKey() { Key = _m.AccountId.ToString(), Type = DBType.Plan_Shenma }, _m.CampaignId.ToString());
                            if (plans != null && plans.Count > 0)
                            {
                                tempPlan = plans[0];
                            }
                        }
                        // Same account caching rule as the add path: the condition reads the
                        // dialog's key field, and the block builds its own plan-typed key for the
                        // lookup.
                        if (tempAccount == null || (aDBKey.Key != _m.AccountId.ToString()))
                        {
                            DBKey aDBKey = new DBKey() { Key = _m.AccountId.ToString(), Type = DBType.Plan_Shenma };
                            tempAccount = BAccount.GetMAccount(aDBKey);
                        }
                        modifyKeys.Add(_m.KeywordId.ToString());
                        // Rewritten bids are not flagged to run immediately, unlike newly added
                        // ones.
                        _m.IsRunAtOnce = false;
                        _m.EndDate = modelRule.EndDate;
                        _m.OptHours = modelRule.OptHours;
                        _m.StartDate = modelRule.StartDate;
                        _m.IsEnableEstimate = modelRule.IsEnableEstimate;
                        _m.UpdateTime = DateTime.Now;
                        _m.Ways = modelRule.Ways;
                        _m.Priority = modelRule.Priority;
                        // The old rule is replaced by a new object with a fresh rule uuid, still
                        // linked to the existing bid uuid.
                        _m.Rule = new MBiddingRules();
                        _m.Rule.Biddinguuid = _m.Biddinguuid;
                        _m.Rule.Rulesuuid = MyTools.NewGuid();
                        _m.Rule.AdRankBegin = modelRule.Rule.AdRankBegin;
                        _m.Rule.AdRankEnd = modelRule.Rule.AdRankEnd;
                        _m.Rule.BidStepSize = modelRule.Rule.BidStepSize;
                        _m.Rule.CreateTime = DateTime.Now;

                        _m.Rule.MaxBid = modelRule.Rule.MaxBid;
                        _m.Rule.MinBid = modelRule.Rule.MinBid;

                        SetRegion(regiontype, modelRule, tempPlan, tempAccount, _m);

                      
                        _m.Rule.RivalType = modelRule.Rule.RivalType;
                        _m.Rule.RivalUrl = modelRule.Rule.RivalUrl;
                        _m.Rule.ScheduleInterval = modelRule.Rule.ScheduleInterval;
                        _m.Rule.SeoDomains = modelRule.Rule.SeoDomains;
                        _m.Rule.SeoPosition = modelRule.Rule.SeoPosition;
                        _m.Rule.SeoStrategy = modelRule.Rule.SeoStrategy;
                        _m.Rule.Step = modelRule.Rule.Step;
                        _m.Rule.Strategy = modelRule.Rule.Strategy;
                        _m.Rule.Type = modelRule.Rule.Type;
                        _m.Rule.UpdateTime = DateTime.Now;

                        _m.Rule.VirtualHeight = modelRule.Rule.VirtualHeight;
                        _m.Rule.VirtualHeightType = modelRule.Rule.VirtualHeightType;

                        _m.Rule.RankType = modelRule.Rule.RankType;
                        newRuleList.Add(_m);                        
                    }
                }
                if (newRuleList.Count > 0)
                {
                    // Updated records are written as one batch and reported as a rule-edit
                    // analytics event.
                    BBidding.Update(aDBKeyBid, newRuleList);
                    MBiddingInfo mi = new MBiddingInfo();
                    mi.T = Pro.Model.Analytics.EType.add;
                    mi.N = newRuleList.Count;
                    AnalyticsManager.RecordEvnet(EnumEvnet.bid_rule_edit, MyJson.SerializeObject(mi));
                }
                // Folder links cover only the keywords whose bids were rewritten.
                saveFolder(modelRule, modifyKeys);
                this.Result.IsComplete = true;
                this.DialogResult = true;
                this.Close();
            }
            catch (BidException ex)
            {
                MyLog.BiddingShenma.Print.Error("保存调价规则失败", ex);
                MessageDialog.Show(this, ex.Message, "提示信息", MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("保存调价规则失败", ex);
                MessageExceptionDialog.Show(this, BidException.Errors.AddRuleFailure.GetAttachException().Message);
            }
        }
        #endregion
        /// <summary>
        /// Type 0 with a plan: the plan's regions are deserialized as a list of strings, falling
        /// back to the account's list when empty. An empty list, or one whose first entry is
        /// "所有地域", stores "1000". Otherwise an entry with '-' contributes the text after its first
        /// dash, and an entry without one is expanded into its city names. Only the first collected
        /// name is turned into a code; an unresolved name also stores "1000". Any other type copies
        /// the region chosen in the dialog.
        /// </summary>
        void SetRegion(RegionType rtype, MBidding _bidding, VPlan tempPlan, MAccount acc, MBidding _m)
        {
            if (rtype.Type == 0 && tempPlan != null)
            {
                _m.Rule.RegionType = 0;
                List<string> regionList = tempPlan.Regions.Deserialize<List<string>>();
                if (regionList == null || regionList.Count == 0)
                {
                    regionList = acc.Regions.Deserialize<List<string>>();
                }
                if (regionList == null || regionList.Count == 0 || regionList[0] == "所有地域")
                {
                    _m.Rule.Region = "1000";
                }
                else
                {
                    List<string> regionCodeList = new List<string>();
                    foreach (string regionStr in regionList)
                    {
                        // For example, ["X-Y", "Z"] collects Y, then the cities of Z, and the code
                        // of Y becomes the region.
                        if (regionStr.Contains(@"-"))
                        {
                            string regionCityName = regionStr.Substring(regionStr.IndexOf('-') + 1);
                            regionCodeList.Add(regionCityName);
                        }
                        else
                        {
                            //说明为精确到市
                            List<MRegionCodeItem> regionCityList = RegionManagerV3.GetCityRegionsByName(regionStr);
                            if (regionCityList != null && regionCityList.Count > 0)
                            {
                                foreach (MRegionCodeItem provinceCity in regionCityList)
                                {
                                    regionCodeList.Add(provinceCity.areaname);
                                }
                            }
                        }
                    }
                    string areaCode = String.Empty;
                    if (regionCodeList.Count > 0)
                    {
                        areaCode = RegionManagerV3.GetRegionCode(regionCodeList[0]);
                    }
                    if (string.IsNullOrEmpty(areaCode))
                    {
                        _m.Rule.Region = "1000";
                    }
                    else
                    {
                        _m.Rule.Region = areaCode;
                    }
                }
            }
            else
            {
                // Specified region: the code chosen through get_bidRegion is copied from the
                // template rule unchanged.
                _m.Rule.RegionType = 1;
                _m.Rule.Region = _bidding.Rule.Region;
            }
        }
        /// <summary>
        /// 保存文件夹信息
        /// </summary>
        /// <param name="_bidding"></param>
        /// <param name="_keywordids"></param>
        void saveFolder(MBidding _bidding, List<string> _keywordids)
        {
            // With no folder name, the folder links of these keywords are deleted and nothing else
            // is written. Otherwise the folder is looked up by name and created when missing,
            // using the template's account id. A failed insert (no rows) clears the uuid so no
            // links are written; each keyword then gets one link to the folder.
            if (String.IsNullOrEmpty(_bidding.FolderName))
            {
                BFolderRelation.Delete(this.aDBKeyBid, _keywordids);
                return;
            }
            string folderuuid = BFolder.GetFolderuuid(this.aDBKeyBid, _bidding.FolderName);
            if (string.IsNullOrEmpty(folderuuid))
            {
                folderuuid = MyTools.NewGuid();
                MFolder folder = new MFolder();
                folder.Folderuuid = folderuuid;
                folder.Serverid = DBKey.UserNameIndex;
                folder.Accountid = _bidding.AccountId;
                folder.Network = (long)DBType.Plan_Shenma;
                folder.Pause = 0;
                folder.Name = _bidding.FolderName;
                folder.CreateTime = DateTime.Now;
                folder.UpdateTime = DateTime.Now;
                int row = BFolder.Insert(this.aDBKeyBid, folder);
                if (row <= 0)
                {
                    folderuuid = string.Empty;
                }
            }
            if (!String.IsNullOrEmpty(folderuuid))
            {
                List<MFolderRelation> folderRelationList = new List<MFolderRelation>();
                foreach (string kid in _keywordids)
                {
                    MFolderRelation folderRelation = new MFolderRelation();
                    folderRelation.Folderuuid = MyTools.NewGuid();
                    folderRelation.keywordid = kid.ToLong();
                    folderRelation.Folderuuid = folderuuid;
                    folderRelationList.Add(folderRelation);
                }
                BFolderRelation.Insert(this.aDBKeyBid, folderRelationList);
                // The folder counts as new whenever the saved name differs from the name loaded
                // for a single edited bid, including when no name was loaded.
                if (_bidding.FolderName.Equals(this.loadfoldname))
                {
                    Result.IsFolderNew = false;
                }
                else
                {
                    Result.IsFolderNew = true;
                }
            }
        }

        /// <summary>
        /// 校验规则 如果满足规则则返回规则model
        /// </summary>
        /// <returns></returns>
        private MBidding getBiddingRule(bool isAddTask)
        {
            // Reads controls in a fixed order and throws a BidException at the first problem, so
            // errors appear one at a time: maximum price (which also checks the minimum), minimum,
            // interval, virtual height, region, then rank. The result is a template bid that the
            // add and save paths copy from.
            MBiddingRules rule = new MBiddingRules();
            int rank_start = 0;
            int rank_end = 0;
            // The selected value is read as the KeyValue item whose Key holds the strategy enum.
            KeyValue kv_stategy = this.ComboBox_Strategy.SelectedValue as KeyValue;

            rule.Strategy = (EBiddingRulesStrategy)kv_stategy.Key;
            double maxPrice = get_MaxPrice();
            rule.MaxBid = maxPrice;
            double minPrice = get_MinPrice();
            rule.MinBid = minPrice;
            rule.ScheduleInterval = get_scheduleInterval();

            rule.VirtualHeightType = (long)EVirtualType.NoVirtual;
            KeyValue Virtual_type = this.ComboBox_VitrualPriceType.SelectedValue as KeyValue;
            EVirtualType evtype = (EVirtualType)Virtual_type.Key;
            double virtualPrice = get_VirtualPrice(evtype);
            rule.VirtualHeightType = (long)evtype;
            // A rate given in percent is stored as a fraction and then rounded to two places: 15
            // becomes 0.15, and 12.5 becomes 0.125 and rounds to even as 0.12.
            switch (evtype)
            {
                case EVirtualType.VirtualPrice:
                    rule.VirtualHeight = Convert.ToDouble(virtualPrice);
                    break;
                case EVirtualType.VirtualRate:
                    rule.VirtualHeight = Convert.ToDouble(virtualPrice)/100;
                    break;
                default:
                    rule.VirtualHeight = 0;
                    break;
            }
            rule.VirtualHeight = Math.Round(rule.VirtualHeight, 2);
            // An empty region means plan-default; SetRegion replaces it when the records are
            // built.
            rule.Region = get_bidRegion();
            // The selected tab's Tag gives the base type; the range radio turns LEFTANDSEARCH into
            // LEFTANDSEARCH_SPACE and RIGHT into RIGHT_SPACE.
            System.Windows.Controls.TabItem item = this.TabControl_Target.SelectedItem as System.Windows.Controls.TabItem;
            EBiddingRulesType type = (EBiddingRulesType)item.Tag.ToInt();
            if (type == EBiddingRulesType.LEFTANDSEARCH && this.Radio_LeftSpacePostion.IsChecked.Value)
            {
                type = EBiddingRulesType.LEFTANDSEARCH_SPACE;
            }
            else if (type == EBiddingRulesType.RIGHT && this.Radio_RightSpacePostion.IsChecked.Value)
            {
                type = EBiddingRulesType.RIGHT_SPACE;
            }

            switch (type)
            {
                // A fixed right rank comes from the selected item's Tag; no selection or a Tag of
                // 0 or below raises an error. Start and end are equal.
                case EBiddingRulesType.RIGHT:
                    int rpostion = 0;
                    System.Windows.Controls.ComboBoxItem rSelectItem = this.combobox_right_rank.SelectedItem as System.Windows.Controls.ComboBoxItem;
                    if (rSelectItem != null)
                    {
                        rpostion = rSelectItem.Tag.ToInt();
                    }
                    if (rpostion <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    rank_start = rpostion;
                    rank_end = rank_start;
                    break;
                // A right range needs a start of at least 1 and an end strictly above the start: 3
                // to 3 is rejected, 3 to 5 accepted.
                case EBiddingRulesType.RIGHT_SPACE:
                    int rstart = 0;
                    int rend = 0;
                    if (!int.TryParse(this.textbox_right_rank_begin.Text.Trim(), out rstart))
                    {
                        throw new BidException("对不起,右侧开始排名格式错误");
                    }
                    else if (rstart <= 0)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于1");
                    }
                    if (!int.TryParse(this.textbox_right_rank_end.Text.Trim(), out rend))
                    {
                        throw new BidException("对不起,右侧结束排名格式错误");
                    }
                    else if (rend <= rstart)
                    {
                        throw new BidException("对不起,右侧开始排名不能小于结束排名");
                    }
                    rank_start = rstart;
                    rank_end = rend;
                    break;
                // A fixed left rank follows the same Tag rule as the right side and stores the
                // same value as start and end.
                case EBiddingRulesType.LEFTANDSEARCH:
                    int lpostion = 0;
                    System.Windows.Controls.ComboBoxItem lSelectItem = this.combobox_left_rank.SelectedItem as System.Windows.Controls.ComboBoxItem;
                    if (lSelectItem != null)
                    {
                        lpostion = lSelectItem.Tag.ToInt();
                    }
                    if (lpostion <= 0)
                    {
                        throw new BidException("对不起,请选择排名");
                    }
                    rank_start = lpostion;
                    rank_end = lpostion;
                    break;
                // A left range follows the same rules as the right range, read from the left text
                // boxes.
                case EBiddingRulesType.LEFTANDSEARCH_SPACE:
                    int lstart = 0;
                    int lend = 0;
                    if (!int.TryParse(this.textbox_left_rank_begin.Text.Trim(), out lstart))
                    {
                        throw new BidException("对不起,左侧开始排名格式错误");
                    }
                    else if (lstart <= 0)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于1");
                    }
                    if (!int.TryParse(this.textbox_left_rank_end.Text.Trim(), out lend))
                    {
                        throw new BidException("对不起,左侧结束排名格式错误");
                    }
                    else if (lend <= lstart)
                    {
                        throw new BidException("对不起,左侧开始排名不能小于结束排名");
                    }
                    rank_start = lstart;
                    rank_end = lend;
                    break;
                // Monitoring stores rank 1 to 1; the NONE type falls to the default and keeps 0 to
                // 0.
                case EBiddingRulesType.MONITORING:
                    rank_start = 1;
                    rank_end = rank_start;
                    break;
                default:
                    break;
            }
            rule.Type = type;
            rule.AdRankBegin = rank_start;
            rule.AdRankEnd = rank_end;
            // Left and right types read their own absolute-rank box, where unchecked or
            // undetermined means Find; every other type stores Absolute.
            switch (rule.Type)
            {
                case EBiddingRulesType.LEFTANDSEARCH:
                case EBiddingRulesType.LEFTANDSEARCH_SPACE:
                    if (this.CheckBox_AbsoluteRank_Left.IsChecked == null || !this.CheckBox_AbsoluteRank_Left.IsChecked.Value)
                    {
                        rule.RankType = (int)RankType.Find;
                    }
                    else if (this.CheckBox_AbsoluteRank_Left.IsChecked != null && this.CheckBox_AbsoluteRank_Left.IsChecked.Value)
                    {
                        rule.RankType = (int)RankType.Absolute;
                    }
                    break;
                case EBiddingRulesType.RIGHT:
                case EBiddingRulesType.RIGHT_SPACE:
                    if (this.CheckBox_AbsoluteRank_Right.IsChecked == null || !this.CheckBox_AbsoluteRank_Right.IsChecked.Value)
                    {
                        rule.RankType = (int)RankType.Find;
                    }
                    else
                    {
                        rule.RankType = (int)RankType.Absolute;
                    }
                    break;
                default:
                    rule.RankType = (int)RankType.Absolute;
                    break;
            }



            // The account id is parsed from the dialog key with Convert.ToInt64, so that key must
            // hold a number; the keyword text is left empty for the per-keyword copies to fill.
            MBidding buddingmodel = new MBidding();
            buddingmodel.Rule = rule;
            buddingmodel.ClientID = LocalParaFactory.GetClientID();
            buddingmodel.AccountId = Convert.ToInt64(this.aDBKey.Key);
            buddingmodel.Keyword = string.Empty;

            //运行方式 调度 一次
            if (this.Radio_Loop.IsChecked.Value)
            {
                buddingmodel.Ways = EBiddingWays.Loop;
            }
            else
            {
                buddingmodel.Ways = EBiddingWays.Once;
            }
            // In weekly mode the schedule control is read and validated, and its time range is
            // stored. Otherwise the rule runs from now for seven days with null hours, which the
            // restore code reads back as run-on-time.
            if (this.Radio_RunOnWeek.IsChecked.Value)
            {
                this.DTimeControl_SetRunOnWeek.GetDateTimeRange();
                this.DTimeControl_SetRunOnWeek.ValidDateFormat();
                buddingmodel.StartDate = DTimeControl_SetRunOnWeek.StartDate;
                buddingmodel.EndDate = DTimeControl_SetRunOnWeek.EndDate.AddDays(1); //结束日期加一天
                buddingmodel.OptHours = DTimeControl_SetRunOnWeek.TimeRange;
            }
            else
            {
                buddingmodel.StartDate = DateTime.Now;
                buddingmodel.EndDate = DateTime.Now.AddDays(7);
                buddingmodel.OptHours = null;
            }
            // Convert.ToInt32 rounds halves to even, so a slider at 0.5 gives 0, -0.5 gives 0, and
            // 0.7 gives 1.
            buddingmodel.IsEnableEstimate = (EEnableEstimate)Convert.ToInt32(this.BiddingSpeedSliderSlider.Value);
            buddingmodel.Priority = Convert.ToInt32(this.BiddingSpeedSlider_Priority.Value);
            // Both callers pass true, so the template is always marked resumed; only the add path
            // copies this state.
            if (isAddTask)
            {
                buddingmodel.BiddingPause = EBiddingPause.Resume;
            }
            else
            {
                buddingmodel.BiddingPause = EBiddingPause.Pause;
            }

            // A folder name is set only when the box is checked and the text is not blank;
            // otherwise it stays unset and saveFolder removes the keywords' folder links.
            if (this.CheckBox_SaveFolder.IsChecked.Value && !String.IsNullOrEmpty(ComboBox_Folder.Text.Trim()))
            {
                buddingmodel.FolderName = ComboBox_Folder.Text.Trim();
            }
            return buddingmodel;
        }
    }
}
