/*
 * Builds a popup window of tiered region checkboxes (top groups, provinces and their cities) for
 * choosing where an account or one or more plans are shown. It reads the current regions from the
 * Sogou API and sends the chosen set through KeywordRegionSyncer. Init creates every box and
 * records it in checkDic and its region data in regionDic, both keyed by area code, and must run
 * before InitRegion, which ticks boxes by those keys. Ticking or unticking any box runs cs_Checked
 * or cs_Unchecked, which keep selectedRegionList, the parent and child boxes and the select-all
 * box in step, and UpdateRegion_Click later sends that list. Hovering a province opens its city
 * Popup from popDic, with CurrentPopupCode recording which one is open.
 */
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.BidSogou.AccountManager;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using BidKeywordSync;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    public partial class AccountRegionEdit : PopupWindow
    {
        /// <summary>
        /// 存储所选区域（用于最后的更改区域询价）
        /// </summary>
        private List<int> selectedRegionList = new List<int>();

        /// <summary>
        /// 存储所有的区域项
        /// </summary>
        private ConcurrentDictionary<string, MRegionCodeItem> regionDic = new ConcurrentDictionary<string, MRegionCodeItem>();

        /// <summary>
        /// 存储单个区域的勾选框    键是该区域的code
        /// </summary>
        private ConcurrentDictionary<string, CheckBox> checkDic = new ConcurrentDictionary<string, CheckBox>();

        /// <summary>
        /// 存储城市区域的弹窗
        /// </summary>
        private ConcurrentDictionary<string, Popup> popDic = new ConcurrentDictionary<string, Popup>();

        /// <summary>
        /// 当前开启的Popup
        /// </summary>
        private string CurrentPopupCode = null;

        /// <summary>
        /// 当前账户
        /// </summary>
        private DBKey dbKey = null;

        /// <summary>
        /// 计划的Id
        /// </summary>
        List<long> planIds = new List<long>();

        /// <summary>
        /// 设置计划设为账户区域的设置时需要用到
        /// </summary>
        private CheckBox allCheckBox = new CheckBox();

        /// <summary>
        /// 这是更改账户或计划区域
        /// </summary>
        public AccountRegionEdit(DBKey dbkey, List<long> plansid)
        {
            // The plan ids decide the window's mode. A non-empty list edits plan regions, while
            // null or an empty list edits the account, because UpdateRegion_Click passes null plan
            // ids to the syncer whenever this list is empty.
            planIds = plansid;
            InitializeComponent();

            // Init builds all region checkboxes and fills checkDic and regionDic, which InitRegion
            // below relies on to find boxes by code. Init does not read dbKey, so assigning it
            // afterwards is enough.
            Init();
            dbKey = dbkey;

            // checkBox_All cascades to every region box through checkBox_All_Checked and
            // checkBox_All_Unchecked, and InitRegion ticks it when a region code of 1 comes back.
            this.checkBox_All.Checked += checkBox_All_Checked;
            this.checkBox_All.Unchecked += checkBox_All_Unchecked;
            this.btnCancle.Click += btnCancle_Click;
            this.btnSure.Click += UpdateRegion_Click;

            // Only plan edits get the follow-account box. For account edits allCheckBox is never
            // added to the window, so its IsChecked stays false and UpdateRegion_Click takes the
            // normal path.
            if (plansid != null && plansid.Count > 0)
            {
                this.Title = "设置计划投放区域";

                this.allCheckBox.Content = "与账户设置一致";
                this.allCheckBox.HorizontalAlignment = HorizontalAlignment.Left;
                this.allCheckBox.VerticalAlignment = VerticalAlignment.Top;
                this.allCheckBox.Margin = new Thickness(10, 10, 0, 10);
                this.allCheckBox.Width = 160;
                // These handlers disable or enable every region box. They are attached before
                // InitRegion runs, and InitRegion may tick this box.
                this.allCheckBox.Checked += allCheckBox_Checked;
                this.allCheckBox.Unchecked += allCheckBox_Unchecked;

                this.allCheckPanel.Children.Add(allCheckBox);
            }

            ///此判断表示编辑单个计划或者添加/编辑账户区域都可初始化区域
            if (plansid != null && plansid.Count == 1 || plansid == null)
                InitRegion(dbKey, plansid);
        }

        /// <summary>
        /// Reads the current regions and ticks the matching boxes. Each tick raises that box's
        /// Checked event, so cs_Checked runs and fills selectedRegionList and cascades to children
        /// and parents; the window's starting selection comes entirely from that. When several
        /// plans are selected the constructor does not call this method, and every box starts
        /// unticked. A region code with no entry in checkDic throws from the dictionary indexer.
        /// </summary>
        private void InitRegion(DBKey dbkey, List<long> plansid)
        {
            // The key of dbKey, converted with ToLong, picks the API auth header that both
            // services below use.
            ApiHeader ai = AppGlobal.GetAuthHeader(dbkey.Key.ToLong());

            if (plansid != null)
            {
                CpcPlanService cp = new CpcPlanService(ai);
                cpcPlanGetCpcPlanByCpcPlanIdReq req = new cpcPlanGetCpcPlanByCpcPlanIdReq();
                req.cpcPlanIds = plansid;
                // Only the first plan in the response is read, which matches the single-plan case
                // for which the constructor calls this method.
                ApiResult<cpcPlanGetCpcPlanByCpcPlanIdRsp> api = cp.getCpcPlanByCpcPlanId(req);

                // On failure the error is only logged, the boxes stay unticked and the window
                // still opens.
                if (api.status != ResultStatus.Succeed || api.body.cpcPlanTypes.Count <= 0)
                    BidSogouClientLog.Client.Print.Error("获取计划投放区域失败！" + api.desc);
                else
                {
                    if (api.body.cpcPlanTypes[0].regions != null && api.body.cpcPlanTypes[0].regions.Count > 0)
                    {
                        foreach (var region in api.body.cpcPlanTypes[0].regions)
                        {
                            // Region code 1 ticks the select-all box, whose handler ticks every
                            // box in checkDic, instead of looking up a box for that code.
                            if (region == 1)
                                checkBox_All.IsChecked = true;
                            else if (region == 34000)
                                this.checkDic["34000"].IsChecked = true;
                            else
                                this.checkDic[region.ToString()].IsChecked = true;
                        }
                    }
                    else
                    {
                        // A plan with no regions of its own is shown with the account's regions.
                        // The follow-account box is then ticked, which disables all region boxes
                        // while leaving those ticks visible.
                        AccountService accountService = new AccountService(ai);
                        ApiResult<AccountInfoType> api1 = accountService.getAccountInfo(true);
                        if (api1.status != ResultStatus.Succeed || api1.body == null)
                            BidSogouClientLog.Client.Print.Error("获取账户投放区域失败！" + api1.desc);
                        else
                        {
                            AccountInfoType accountInfo = api1.body;
                            if (accountInfo.regions != null && accountInfo.regions.Count > 0)
                            {
                                foreach (var region in accountInfo.regions)
                                {
                                    if (region == 1)
                                        checkBox_All.IsChecked = true;
                                    else this.checkDic[region.ToString()].IsChecked = true;
                                }
                            }

                            //这一步为默认与账户地域一致
                            this.allCheckBox.IsChecked = true;
                        }
                    }
                }
            }
            else
            {
                // Account mode does the same loading as the plan fallback above but never touches
                // the follow-account box.
                AccountService accountService = new AccountService(ai);
                ApiResult<AccountInfoType> api1 = accountService.getAccountInfo(true);
                if (api1.status != ResultStatus.Succeed || api1.body == null)
                    BidSogouClientLog.Client.Print.Error("获取账户投放区域失败！" + api1.desc);
                else
                {
                    AccountInfoType accountInfo = api1.body;

                    if (accountInfo.regions != null && accountInfo.regions.Count > 0)
                    {
                        foreach (var region in accountInfo.regions)
                        {
                            if (region == 1)
                                checkBox_All.IsChecked = true;

                            else this.checkDic[region.ToString()].IsChecked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            //初始化三级的界面
            var topitems = RegionManager.GetContryArea();
            List<MRegionAreaItem> items = new System.Collections.Generic.List<MRegionAreaItem>();

            string[] areaname = null;
            // Each top-level group gets its own negative code: -1 for the first, -2 for the next
            // and so on. Its provinces store this code as parentareacode, so the check handlers
            // can find a group's children and a province's group by it.
            int n = -1;
            foreach (MRegionAreaItem item in topitems)
            {
                MRegionAreaItem area = new MRegionAreaItem();
                area.ProvinceItemList = new System.Collections.Generic.List<MRegionProvinceItem>();

                ///这是最高层级的
                areaname = item.Area.areaname.Split(new char[2] { '(', ')' });
                MRegionCodeItem topItem = new MRegionCodeItem();
                // The area name is split on '(' and ')'. The part before '(' becomes the group
                // label, and the part inside, used further down, lists the province names
                // separated by '、'. For a name shaped like A(x、y), areaname becomes A, x、y and an
                // empty tail.
                topItem.areaname = areaname[0];
                topItem.areacode = n.ToString();
                // Groups get '-' for parent and level rather than codes.
                topItem.parentareacode = "-";
                topItem.arealevel = "-";
                area.Area = topItem;

                // Each group gets a horizontal row in StackPanel_Container: its own checkbox
                // followed by a grid of its provinces.
                StackPanel panel = new StackPanel();
                panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                panel.Visibility = Visibility.Visible; ;
                this.StackPanel_Container.Children.Add(panel);

                CheckBox cs = new CheckBox();
                cs.Checked += cs_Checked;
                cs.Unchecked += cs_Unchecked;
                cs.Content = topItem.areaname;
                // Tag carries the area code. Every handler reads the code back from Tag to find
                // the box's entries in regionDic, checkDic and popDic.
                cs.Tag = topItem.areacode;

                cs.HorizontalAlignment = HorizontalAlignment.Left;
                cs.VerticalAlignment = VerticalAlignment.Top;
                cs.Margin = new Thickness(10, 10, 0, 10);
                cs.Width = 120;

                panel.Children.Add(cs);
                ///把最上层的区域存入checkDic和regionDic

                this.checkDic[topItem.areacode] = cs;
                // Keys are codes as strings. Because assignment goes through the indexer, a later
                // entry with the same code replaces the earlier box and item.
                this.regionDic[topItem.areacode] = topItem;
                Grid grid = new Grid();

                // The province grid has two auto-sized rows and five auto-sized columns.
                RowDefinition r1 = new RowDefinition();
                r1.Height = GridLength.Auto;
                grid.RowDefinitions.Add(r1);
                RowDefinition r2 = new RowDefinition();
                r2.Height = GridLength.Auto;
                grid.RowDefinitions.Add(r2);

                ColumnDefinition c1 = new ColumnDefinition();
                c1.Width = GridLength.Auto;
                grid.ColumnDefinitions.Add(c1);

                ColumnDefinition c2 = new ColumnDefinition();
                c2.Width = GridLength.Auto; ;
                grid.ColumnDefinitions.Add(c2);

                ColumnDefinition c3 = new ColumnDefinition();
                c3.Width = GridLength.Auto; ;
                grid.ColumnDefinitions.Add(c3);

                ColumnDefinition c4 = new ColumnDefinition();
                c4.Width = GridLength.Auto; ;
                grid.ColumnDefinitions.Add(c4);

                ColumnDefinition c5 = new ColumnDefinition();
                c5.Width = GridLength.Auto; ;
                grid.ColumnDefinitions.Add(c5);

                panel.Children.Add(grid);

                // areaname is reused here for the province names inside the brackets, split on
                // '、'.
                areaname = areaname[1].Split(new char[1] { '、' });
                for (int i = 0; i < areaname.Length; i++)
                {
                    MRegionProvinceItem provinceItem = new MRegionProvinceItem();
                    MRegionCodeItem citem = new MRegionCodeItem();
                    // The province item is looked up by its name in RegionBiddingManager, and
                    // Copy() is taken from it before its level and parent are changed below.
                    citem = RegionBiddingManager.GetRegionItemByText(areaname[i]).Copy();

                    // The four names listed get arealevel 1, so cs_Checked and cs_Unchecked send
                    // them through the level 1 branch, which also updates the parent group. Other
                    // provinces keep the level that the lookup returned.
                    if (areaname[i] == "上海市" || areaname[i] == "北京市" ||
                        areaname[i] == "天津市" || areaname[i] == "重庆市")
                        citem.arealevel = Convert.ToString(1);
                    // The parent is set to the group's negative code, so the sibling scans in the
                    // check handlers gather provinces under their group.
                    citem.parentareacode = n.ToString();
                    provinceItem.ProvinceItem = citem;

                    CheckBox cb = new CheckBox();
                    cb.Checked += cs_Checked;
                    cb.Unchecked += cs_Unchecked;
                    cb.Content = citem.areaname;
                    cb.Tag = citem.areacode;

                    cb.HorizontalAlignment = HorizontalAlignment.Left;
                    cb.VerticalAlignment = VerticalAlignment.Top;
                    cb.Margin = new Thickness(10, 10, 0, 10);
                    cb.Width = 60;
                    // Provinces fill row 0 columns 0 to 4 and then continue in row 1 from column
                    // 0. For example, the seventh name (i = 6) goes to row 1 column 1.
                    if (i > 4)
                    {
                        cb.SetValue(Grid.RowProperty, 1);
                        cb.SetValue(Grid.ColumnProperty, i - 5);
                    }
                    else
                    {
                        cb.SetValue(Grid.RowProperty, 0);
                        cb.SetValue(Grid.ColumnProperty, i);
                    }
                    // Only province boxes get the hover handler that opens city popups.
                    cb.MouseEnter += cbProvince_MouseEnter;

                    grid.Children.Add(cb);

                    this.checkDic[citem.areacode] = cb;
                    this.regionDic[citem.areacode] = citem;

                    provinceItem.CityItems = new List<MRegionCodeItem>();
                    // Provinces for which GetCityRegions returns null or no cities get no popup.
                    // Hovering such a province closes whatever popup is open.
                    List<RegionBiddingItemSogou> citylist = RegionBiddingManager.GetCityRegions(citem.areacode);
                    if (citylist != null && citylist.Count > 0)
                    {
                        // StaysOpen keeps the popup open when the mouse moves elsewhere, so only
                        // the hover handlers close it. PlacementTarget and Placement Bottom show
                        // it under the province box, and Tag holds the province code that
                        // popup_MouseLeave reads.
                        Popup popup = new Popup();
                        popup.MouseLeave += popup_MouseLeave;
                        popup.AllowsTransparency = true;
                        popup.PopupAnimation = PopupAnimation.Fade;
                        popup.StaysOpen = true;
                        popup.PlacementTarget = cb;
                        popup.Tag = citem.areacode;

                        CityRegionPopup cityRegionPopup = new CityRegionPopup();
                        int row = 0;
                        int column = 0;
                        foreach (var iitem in citylist)
                        {
                            MRegionCodeItem mitem = new MRegionCodeItem();
                            mitem.areaname = iitem.Text;
                            mitem.areacode = iitem.Code.ToString();
                            mitem.parentareacode = iitem.ParentCode.ToString();
                            // Every city is level 2, so ticking one only updates its province and
                            // group. Its parentareacode is the province code taken from the city
                            // data.
                            mitem.arealevel = "2";
                            provinceItem.CityItems.Add(mitem);

                            CheckBox ch = new CheckBox();
                            ch.Checked += cs_Checked;
                            ch.Unchecked += cs_Unchecked;

                            // Cities are laid out four per row. column returns to 0 and row
                            // increases when column reaches 4, so the ninth city (index 8) lands
                            // at row 2 column 0.
                            ch.SetValue(Grid.RowProperty, row);
                            ch.SetValue(Grid.ColumnProperty, column);

                            ch.Content = mitem.areaname;
                            ch.Tag = mitem.areacode;

                            ch.HorizontalAlignment = HorizontalAlignment.Left;
                            ch.VerticalAlignment = VerticalAlignment.Top;
                            ch.Margin = new Thickness(0, 10, 30, 0);
                            cityRegionPopup.Grid_Container.Children.Add(ch);

                            this.checkDic[mitem.areacode] = ch;
                            this.regionDic[mitem.areacode] = mitem;

                            column++;
                            if (column == 4)
                            {
                                row++;
                                column = 0;
                            }
                        }
                        popup.Child = cityRegionPopup;
                        popup.Placement = PlacementMode.Bottom;
                        // popDic is keyed by province code, the same string as the province box's
                        // Tag, which is how cbProvince_MouseEnter finds the popup.
                        this.popDic[citem.areacode] = popup;
                    }

                    area.ProvinceItemList.Add(provinceItem);
                }
                // Moves on to the next group's code, for example from -1 to -2.
                n--;
                items.Add(area);
            }
        }

        /// <summary>
        /// Runs when the mouse leaves a city popup. If this popup is not the one recorded in
        /// CurrentPopupCode, the recorded one is closed, this one is opened and recorded. If it is
        /// the recorded one, it is closed and collapsed, and CurrentPopupCode keeps its code.
        /// Popups whose code is not above zero are ignored, and any exception is logged instead of
        /// thrown.
        /// </summary>
        private void popup_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                lock (this)
                {
                    Popup pop = sender as Popup;
                    if (pop.Tag != null)
                    {
                        string code = pop.Tag.ToString();
                        if (code.ToInt() > 0)
                        {
                            if (this.CurrentPopupCode != code)
                            {
                                if (this.CurrentPopupCode.ToInt() > 0)
                                {
                                    if (this.popDic.ContainsKey(this.CurrentPopupCode))
                                    {
                                        this.popDic[this.CurrentPopupCode].IsOpen = false;
                                    }
                                }

                                if (popDic.ContainsKey(code))
                                {
                                    this.popDic[code].IsOpen = true;
                                }
                                CurrentPopupCode = code;
                            }
                            else
                            {
                                if (this.popDic.ContainsKey(this.CurrentPopupCode))
                                {
                                    this.popDic[this.CurrentPopupCode].IsOpen = false;
                                    this.popDic[this.CurrentPopupCode].Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("鼠标离开城市弹层事件异常", ex);
            }
        }

        /// <summary>
        /// Runs when the mouse enters a province box. A province with a popup opens it; if a
        /// different popup is recorded, that one is closed first. A province without a popup closes
        /// the recorded popup if it is open and clears CurrentPopupCode. lock(this) serialises this
        /// handler with popup_MouseLeave, which changes the same field.
        /// </summary>
        private void cbProvince_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                lock (this)
                {
                    CheckBox cb = sender as CheckBox;
                    if (cb.Tag != null)
                    {
                        string code = cb.Tag.ToString();
                        if (code != null && code.ToInt() > 0)
                        {
                            if (popDic.ContainsKey(code))
                            {
                                if (this.CurrentPopupCode == null || this.CurrentPopupCode == code)
                                {
                                    this.popDic[code].IsOpen = true;
                                    this.CurrentPopupCode = code;
                                }
                                else
                                {
                                    if (popDic.ContainsKey(this.CurrentPopupCode))
                                    {
                                        this.popDic[this.CurrentPopupCode].IsOpen = false;
                                        this.popDic[code].IsOpen = true;
                                        this.CurrentPopupCode = code;
                                    }
                                }
                            }
                            else
                            {
                                if (this.CurrentPopupCode != null)
                                {
                                    if (popDic.ContainsKey(this.CurrentPopupCode))
                                    {
                                        if (this.popDic[this.CurrentPopupCode].IsOpen)
                                        {
                                            this.popDic[this.CurrentPopupCode].IsOpen = false;
                                            this.CurrentPopupCode = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("鼠标进入一级区域异常", ex);
            }
        }

        /// <summary>
        /// 一键全选
        /// </summary>
        private void checkBox_All_Checked(object sender, RoutedEventArgs e)
        {
            // Each box whose state changes raises its own Checked event, so cs_Checked runs for it
            // and adds its code to selectedRegionList. Boxes that are already ticked raise
            // nothing.
            foreach (var item in this.checkDic)
            {
                CheckBox cb = item.Value;
                cb.IsChecked = true;
            }
        }

        /// <summary>
        /// 一键全不选
        /// </summary>
        private void checkBox_All_Unchecked(object sender, RoutedEventArgs e)
        {
            // The reverse of select-all: every box that changes runs cs_Unchecked, which takes its
            // code out of selectedRegionList.
            foreach (var item in this.checkDic)
            {
                CheckBox cb = item.Value;
                cb.IsChecked = false;
            }
        }

        /// <summary>
        /// Handles a tick on any region box, including ticks set by code from other handlers or
        /// from InitRegion. It adds the box's code to selectedRegionList without duplicates and
        /// then acts on the arealevel held in regionDic. Setting IsChecked on another box raises
        /// that box's own handler, so these steps run through each other both down and up the tree.
        /// At the end the select-all box is set from the size of the list.
        /// </summary>
        private void cs_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            cb.IsChecked = true;
            if (!selectedRegionList.Contains(cb.Tag.ToInt()))
                selectedRegionList.Add(cb.Tag.ToInt());
            // A code with no entry in regionDic throws here; every box built by Init has one.
            int level = this.regionDic[cb.Tag.ToString()].arealevel.ToInt();

            // Level 0 only pushes down: every entry whose parentareacode equals this code is added
            // to the list and ticked.
            if (level == 0)
            {
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode == cb.Tag.ToString())
                    {
                        if (!selectedRegionList.Contains(item.Value.areacode.ToInt()))
                            selectedRegionList.Add(item.Value.areacode.ToInt());

                        this.checkDic[item.Value.areacode].IsChecked = true;
                    }
                }
            }
            // Level 1 first ticks its own children, in the same way as level 0.
            if (level == 1)
            {
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode == cb.Tag.ToString())
                    {
                        if (!selectedRegionList.Contains(item.Value.areacode.ToInt()))
                            selectedRegionList.Add(item.Value.areacode.ToInt());

                        this.checkDic[item.Value.areacode].IsChecked = true;
                    }
                }

                // Checks the parent's completeness. If every sibling under the same parent is
                // fully ticked, the parent is ticked, which raises its Checked event and adds its
                // code through this handler. If any sibling is unticked or indeterminate, the
                // parent shows indeterminate. For example, ticking the last unticked province of a
                // group ticks the group box.
                int parentcode = this.regionDic[cb.Tag.ToString()].parentareacode.ToInt();
                bool iswhole = true;
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode.ToInt() == parentcode && this.checkDic[item.Value.areacode].IsChecked != true)
                    {
                        iswhole = false;
                        break;
                    }
                }
                if (iswhole) this.checkDic[parentcode.ToString()].IsChecked = true;
                else
                    this.checkDic[parentcode.ToString()].IsChecked = null;
            }
            if (level == 2)
            {
                // Cities compare with == false, so a sibling counts as missing only when it is
                // plainly unticked. When all cities are ticked, the province code is added and its
                // box ticked, which runs this handler again at the province's level. Otherwise the
                // province and its group both show indeterminate.
                int parentcode = this.regionDic[cb.Tag.ToString()].parentareacode.ToInt();
                bool iswhole = true;
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode.ToInt() == parentcode && this.checkDic[item.Value.areacode].IsChecked == false)
                    {
                        iswhole = false;
                        break;
                    }
                }
                if (iswhole)
                {
                    if (!selectedRegionList.Contains(parentcode))
                        selectedRegionList.Add(parentcode);
                    this.checkDic[parentcode.ToString()].IsChecked = true;
                }
                else
                {
                    this.checkDic[parentcode.ToString()].IsChecked = null;

                    int grandparentcode = this.regionDic[parentcode.ToString()].parentareacode.ToInt();
                    this.checkDic[grandparentcode.ToString()].IsChecked = null;
                }
            }

            // The list size drives the select-all box: exactly 401 codes shows it ticked, none
            // shows it unticked, and anything else shows it indeterminate. Setting it to true
            // fires checkBox_All_Checked, which ticks every box that is still unticked.
            if (selectedRegionList.Count == 401) checkBox_All.IsChecked = true;
            else if (selectedRegionList.Count == 0 || selectedRegionList == null) checkBox_All.IsChecked = false;
            else checkBox_All.IsChecked = null;
        }

        /// <summary>
        /// Handles an untick on any region box as the reverse of cs_Checked. It removes the code
        /// from selectedRegionList, unticks the children for levels 0 and 1, and recomputes the
        /// parent and group boxes for levels 1 and 2. Unlike cs_Checked, each parent or group
        /// recomputed here is also taken out of the list, whether it ends up unticked or
        /// indeterminate.
        /// </summary>
        private void cs_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            cb.IsChecked = false;
            if (selectedRegionList.Contains(cb.Tag.ToInt()))
                selectedRegionList.Remove(cb.Tag.ToInt());
            int level = this.regionDic[cb.Tag.ToString()].arealevel.ToInt();

            if (level == 0)
            {
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode == cb.Tag.ToString())
                    {
                        if (selectedRegionList.Contains(item.Value.areacode.ToInt()))
                            selectedRegionList.Remove(item.Value.areacode.ToInt());

                        this.checkDic[item.Value.areacode].IsChecked = false;
                    }
                }
            }
            // Level 1 first unticks and removes all of its own children.
            if (level == 1)
            {
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode == cb.Tag.ToString())
                    {
                        if (selectedRegionList.Contains(item.Value.areacode.ToInt()))
                            selectedRegionList.Remove(item.Value.areacode.ToInt());

                        this.checkDic[item.Value.areacode].IsChecked = false;
                    }
                }

                int parentcode = this.regionDic[cb.Tag.ToString()].parentareacode.ToInt();
                bool iswhole = true;
                foreach (var item in this.regionDic)
                {
                    // The parent group is unticked only if none of its provinces is ticked or
                    // indeterminate (IsChecked != false); otherwise it shows indeterminate.
                    if (item.Value.parentareacode.ToInt() == parentcode && this.checkDic[item.Value.areacode].IsChecked != false)
                    {
                        iswhole = false;
                        break;
                    }
                }
                if (iswhole)
                {
                    if (selectedRegionList.Contains(parentcode))
                        selectedRegionList.Remove(parentcode);
                    this.checkDic[parentcode.ToString()].IsChecked = false;
                }
                else
                {
                    if (selectedRegionList.Contains(parentcode))
                        selectedRegionList.Remove(parentcode);

                    this.checkDic[parentcode.ToString()].IsChecked = null;
                }
            }
            if (level == 2)
            {
                // For a city, checks the province. If no sibling city is still ticked, the
                // province is unticked and the group is then checked the same way across its
                // provinces. If any city is still ticked, the province and the group both become
                // indeterminate. For example, unticking the only ticked city in a province clears
                // the province, and it also clears the group if no other province there is ticked
                // or indeterminate.
                int parentcode = this.regionDic[cb.Tag.ToString()].parentareacode.ToInt();
                bool iswhole = true;
                foreach (var item in this.regionDic)
                {
                    if (item.Value.parentareacode.ToInt() == parentcode && this.checkDic[item.Value.areacode].IsChecked == true)
                    {
                        iswhole = false;
                        break;
                    }
                }
                if (iswhole)
                {
                    if (selectedRegionList.Contains(parentcode))
                        selectedRegionList.Remove(parentcode);
                    this.checkDic[parentcode.ToString()].IsChecked = false;
                    int grandparentcode = this.regionDic[parentcode.ToString()].parentareacode.ToInt();
                    bool iscomplete = true;
                    foreach (var item in this.regionDic)
                    {
                        if (item.Value.parentareacode.ToInt() == grandparentcode && this.checkDic[item.Value.areacode].IsChecked != false)
                        {
                            iscomplete = false;
                            break;
                        }
                    }
                    if (iscomplete)
                    {
                        if (selectedRegionList.Contains(grandparentcode))
                            selectedRegionList.Remove(grandparentcode);
                        this.checkDic[grandparentcode.ToString()].IsChecked = false;
                    }
                    else
                    {
                        if (selectedRegionList.Contains(grandparentcode))
                            selectedRegionList.Remove(grandparentcode);
                        this.checkDic[grandparentcode.ToString()].IsChecked = null;
                    }
                }
                else
                {
                    if (selectedRegionList.Contains(parentcode))
                        selectedRegionList.Remove(parentcode);
                    this.checkDic[parentcode.ToString()].IsChecked = null;

                    int grandparentcode = this.regionDic[parentcode.ToString()].parentareacode.ToInt();
                    if (selectedRegionList.Contains(grandparentcode))
                        selectedRegionList.Remove(grandparentcode);
                    this.checkDic[grandparentcode.ToString()].IsChecked = null;
                }
            }

            // Applies the same select-all rule as the end of cs_Checked, after the removals above.
            if (selectedRegionList.Count == 401) checkBox_All.IsChecked = true;
            else if (selectedRegionList.Count == 0 || selectedRegionList == null) checkBox_All.IsChecked = false;
            else checkBox_All.IsChecked = null;
        }

        /// <summary>
        /// Makes the plan follow the account's regions. Every region box in checkDic is disabled so
        /// the shown selection cannot change, and the ticks stay as they were. checkBox_All is not
        /// in checkDic, so it stays enabled.
        /// </summary>
        private void allCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.checkDic)
            {
                CheckBox cb = item.Value;
                cb.IsEnabled = false;
            }
        }

        /// <summary>
        /// Re-enables every region box and leaves the ticks as they were, so the user edits from
        /// the selection currently shown.
        /// </summary>
        private void allCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.checkDic)
            {
                CheckBox cb = item.Value;
                cb.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sends the chosen regions and closes the window only when StartRegionSync returns true;
        /// otherwise the window stays open.
        /// </summary>
        private void UpdateRegion_Click(object sender, RoutedEventArgs e)
        {
            // checkBox_All is cleared before the list to send is set to null. Clearing it unticks
            // every box, and each cs_Unchecked call reads selectedRegionList, so that field itself
            // is never set to null. The null list is what gets sent for the follow-account
            // case.
            List<int> regions = this.selectedRegionList;
            // Ticking the follow-account box also skips the empty-selection check below.
            if (this.allCheckBox.IsChecked == true)
            {
                checkBox_All.IsChecked = false;
                regions = null;
            }

            else if (selectedRegionList == null || selectedRegionList.Count == 0)
            {
                // Without the follow-account box, an empty list is refused with a prompt and
                // nothing is sent.
                MessageDialog.Show("请选择地区", "提示", MessageBoxButton.OK);
                return;
            }

            // ValidAccount is checked for the account's numeric key before any sync. If it returns
            // false, the click does nothing more.
            if (!AccountManager.AccountToken.BidGetAccountInf.ValidAccount(dbKey.Key.ToLong())) return;
            // A non-empty planIds sends the plan ids. Null or an empty list sends null, which is
            // the account path.
            if (this.planIds != null && planIds.Count > 0)
            {
                KeywordRegionSyncer qp = new KeywordRegionSyncer();
                if (qp.StartRegionSync(dbKey, regions, planIds))
                    this.Close();
            }
            else
            {
                KeywordRegionSyncer qp = new KeywordRegionSyncer();
                if (qp.StartRegionSync(dbKey, regions, null))
                    this.Close();
            }
        }

        /// <summary>
        /// Closes without sending anything and sets false as the dialog result.
        /// </summary>
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
