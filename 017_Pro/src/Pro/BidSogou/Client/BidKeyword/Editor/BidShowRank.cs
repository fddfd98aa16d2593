/*
 * Shows a dialog that starts rank checks for keywords grouped by account ID and hands the work to
 * BidShowRankManager.SetKeywordTask. In bid-region mode the constructor skips the UI setup.
 * Instead, on a background thread, it resolves a region for each keyword from its rule or its plan
 * and queues the tasks at once. Otherwise it fills a province combo box from the regions of the
 * keywords' plans and fills the city box when a province is chosen. It then queues tasks with the
 * chosen code when the start button is clicked. The static province and city codes carry the last
 * choice over to the next window.
 */
#pragma warning disable CS1591

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    using System.Windows;
    using System.Windows.Controls;
    using Pro.BidSogou.Client.ExControls.Windows;
    using Pro.Common;
    using Pro.Bidding.Common;
    using System.Collections.Generic;
    using Jwsem.sogouapi;
    using Jwsem.sogouapi.Common;
    using Pro.Bidding.SQLite;
    using System.Linq;
    using System.Threading;
    using Pro.BidSogou.Common.BidOperation;
    using Pro.BidSogou.BidManager;
    using System;
    using Pro.BidSogou.Bll.BidData;
    using Pro.Bidding.Enum;
    using Pro.BidSogou.Model.BidData;
    using Pro.BidSogou.Client.Common;
    /// <summary>
    ///     检查排名控件
    /// </summary>
    public partial class BidShowRank : PopupWindow
    {

        //region code
        public static string provinceCode = string.Empty;

        //cityCode
        public static string cityCode = string.Empty;


        DBKey account = new DBKey() 
        { 
            Type = DBType.public_user
            ,Key = ""
        };
        /// <summary>
        ///     搜狗地域列表
        /// </summary>
        private List<MRegionCodeItem> regionList = null;
        /// <summary>
        /// 填入搜狗检查排名中的推广计划列表
        /// </summary>
        private Dictionary<long, List<long>> accountKeywordList = null;
        private Dictionary<string, MRegionProvinceItem> provinceCityDict = null;
        /// <summary>
        /// 设备类型
        /// </summary>
        private Pro.Bidding.Enum.BidEnum.EDeviceType Device = Pro.Bidding.Enum.BidEnum.EDeviceType.All;

        /// <summary>
        /// 初始化检查排名窗口
        /// </summary>
        /// <param name="accountKeywordList">账户ID，关键词列表</param>
        /// <param name="device">设备类型</param>
        /// <param name="isBidRegion">是否出价地域</param>
        public BidShowRank(Dictionary<long, List<long>> accountKeywordList, Pro.Bidding.Enum.BidEnum.EDeviceType device, bool isBidRegion)
        {
            InitializeComponent();
            // In bid-region mode none of the combo boxes, handlers or region lists are set up, and
            // the dialog itself starts no check.
            if (isBidRegion)
            {
                // ParameterizedThreadStart passes a single object, so both arguments are packed
                // here. Index 0 must be the dictionary and index 1 the device, matching the casts
                // in BidRegionShowRank.
                List<object> parmList = new List<object>();
                parmList.Add(accountKeywordList);
                parmList.Add(device);
                Thread t = new Thread(new ParameterizedThreadStart(BidRegionShowRank));
                t.IsBackground = true;
                t.Start(parmList);
            }
            else
            {
                Device = device;
                ComboBox_Region.SelectedValuePath = "CodeValue";
                ComboBox_Region.DisplayMemberPath = "CodeName";
                ComboBox_RegionCity.SelectedValuePath = "CodeValue";
                ComboBox_RegionCity.DisplayMemberPath = "CodeName";
                this.ComboBox_Region.SelectionChanged += ComboBox_Region_SelectionChanged;
                this.accountKeywordList = accountKeywordList;
                InitBaiduGetRegion();
                this.Button_Show.Click += new RoutedEventHandler(Button_Show_Click);
            }
        }

        /// <summary>
        /// 出价地域检查排名
        /// </summary>
        /// <param name="a"></param>
        private void BidRegionShowRank(object a)
        {
            try
            {
                List<object> list = (List<object>)a;
                if (list == null || list.Count <= 0) return;
                // A wrong order or type in the packed list throws here, and the catch below only
                // logs it.
                Dictionary<long, List<long>> accountKeywordList = (Dictionary<long, List<long>>)list[0];
                Pro.Bidding.Enum.BidEnum.EDeviceType device = (Pro.Bidding.Enum.BidEnum.EDeviceType)list[1];
                if (accountKeywordList == null || accountKeywordList.Count <= 0) return;
                foreach (var item in accountKeywordList)
                {
                    DBKey account = new Bidding.SQLite.DBKey()
                    {
                        Type = Pro.Bidding.SQLite.DBType.public_user,
                        Key = item.Key.ToString()
                    };
                    Dictionary<long, string> keywordRegionDict = new Dictionary<long, string>();
                    // Looks the list up again by turning the string key back into a long, so it is
                    // the same list as item.Value.
                    List<long> keywordList = accountKeywordList[account.Key.ToLong()];
                    foreach (var item2 in keywordList)
                    {
                        MBidKeywordRules rule = BBidKeywordRules.GetMRule(account, item2);
                        // A custom region comes from the keyword's rule. Any other type uses the
                        // default region of the first plan returned for the keyword.
                        if (rule.RegionType == Pro.Bidding.Enum.BidEnum.ERegionType.custom)//自定义地域
                            keywordRegionDict[item2] = rule.Region.ToString();
                        else
                        {
                           List<MPlan> model = BPlan.GetListByKeywordIds(account, new List<string>() { item2.ToString() });//计划表ID
                           keywordRegionDict[item2] = model[0].DefaultRegion;
                        }
                    }

                    // Unlike the button path, no single region string is passed (null). The
                    // per-keyword dictionary is used, with the flag set to true.
                    BidShowRankManager.SetKeywordTask(account, device, null, keywordList, true, keywordRegionDict);
                }
            }
            catch (Exception ex)
            {
                // An exception on any keyword ends the loop, so later accounts get no task, and it
                // is only logged.
                BidSogouClientLog.Client.Print.Error("出价，检查排名地域获取失败" , ex);
            }
        }
        /// <summary>
        /// 选中搜狗省，再根据搜狗渠道，设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (comboBox == null) return;
            var comboBoxValue = comboBox.areacode;            
            // Provinces missing from the dictionary leave the city box as it was.
            if (!this.provinceCityDict.ContainsKey(comboBoxValue)) return;
            //选中的省有城市
            if (this.provinceCityDict[comboBoxValue].CityItems.Count > 0)
            {
                this.ComboBox_RegionCity.IsEnabled = true;
                this.ComboBox_RegionCity.ItemsSource = this.provinceCityDict[comboBoxValue].CityItems;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                //选中的省没有城市
                var List = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "N/A" } };
                // A placeholder item is shown with the city box disabled, so a province with no
                // cities still shows something.
                this.ComboBox_RegionCity.ItemsSource = List;
                this.ComboBox_RegionCity.IsEnabled = false;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 获取关键词所在的计划地域
        /// </summary>
        private void InitBaiduGetRegion()
        {
            if (this.accountKeywordList == null || this.accountKeywordList.Count <= 0)
            {
                InitError();
                return;
            }
            // Keys are province codes, apart from the "全国" key, which is skipped below.
            this.provinceCityDict = BidGetPlanRegions
                .GetRegionsByKeywordid(this.accountKeywordList);
            this.regionList = new List<MRegionCodeItem>();
            var list = new List<MRegionCodeItem>();
            foreach (var item in this.provinceCityDict.Keys)
            {
                if (item == "全国") continue;
                list.Add(this.provinceCityDict[item].ProvinceItem);
            }

            if (!(list.Count > 0))
            {
                InitError();
                return;
            }

            // Sorts by the numeric area code, so "3" comes before "11", which plain string order
            // would reverse.
            var sortList = list.OrderBy(items => items.areacode.ToInt());
            foreach (var item in sortList)
            {
                this.regionList.Add(item);
            }
            // The SelectionChanged handler was attached in the constructor before this call, so
            // setting SelectedIndex below also fills the city box.
            this.ComboBox_Region.ItemsSource = this.regionList;
            if (this.ComboBox_Region.Items.Count <= 0)
            {
                InitError();
                return;
            }
            // With exactly two provinces the second is chosen. Any other count selects the first.
            if (this.ComboBox_Region.Items.Count == 2)
                this.ComboBox_Region.SelectedIndex = 1;
            else
                this.ComboBox_Region.SelectedIndex = 0;
            // Restores the last choice only when its province code is still a key of this window's
            // dictionary. The province is set first because its SelectionChanged refills the city
            // list that the city value is looked up in.
            if (!string.IsNullOrEmpty(provinceCode) || !string.IsNullOrEmpty(cityCode))
            {
                foreach (var item in this.provinceCityDict)
                {
                    if (item.Key == provinceCode)
                    {
                        this.ComboBox_Region.SelectedValue = provinceCode;
                        this.ComboBox_RegionCity.SelectedValue = cityCode;
                        break;
                    }
                }
            }

        }

        /// <summary>
        ///     地域无法获取时的提示
        /// </summary>
        private void InitError()
        {
            // Shows "全国" as the only entry and disables the start button, so no check can begin
            // from this window.
            this.ComboBox_Region.Items.Add("全国");
            this.ComboBox_Region.SelectedIndex = 0;
            this.Lable_ErrorTs.Content = "关键词所在计划地域不是全国，请重新选择关键词。";
            this.Button_Show.IsEnabled = false;
        }

        /// <summary>
        /// 开始检查按钮的绑定事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">路由事件参数</param>
        private void Button_Show_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears the manager's cancel flag before new tasks are queued.
                BidShowRankManager.IsCancel = false;
                if (this.ComboBox_Region.SelectedItem == null || !(this.ComboBox_Region.Items.Count > 0))
                {
                    InitError();
                    return;
                }
                // "全国" is the entry InitError puts in, so reaching it means no usable region was
                // loaded.
                if (this.ComboBox_Region.Text == "全国")
                {
                    MessageDialog.Show("关键词所在计划地域不是全国情况不允许检查排名，请重新选择关键词。", "提示");
                    return;
                }

                string region = string.Empty;
                // Prefers the city code and falls back to the province code. A placeholder city
                // with no value leaves region empty, so the province is used instead.
                if (this.ComboBox_RegionCity.Items.Count > 0 && this.ComboBox_RegionCity.SelectedValue != null)
                    region = this.ComboBox_RegionCity.SelectedValue.ToString();
                if (string.IsNullOrEmpty(region))
                    region = this.ComboBox_Region.SelectedValue.ToString();

                if (string.IsNullOrEmpty(region))
                    return;
                // Saved into the static fields so the next window can preselect the same province
                // and city.
                if (this.ComboBox_RegionCity.SelectedValue != null)
                    cityCode = this.ComboBox_RegionCity.SelectedValue.ToString();
                if (this.ComboBox_Region.SelectedValue != null)
                    provinceCode = this.ComboBox_Region.SelectedValue.ToString();
                foreach (var item in accountKeywordList)
                {
                    var account = new DBKey();
                    account.Type = Pro.Bidding.SQLite.DBType.public_user;
                    account.Key = item.Key.ToString();
                    // Each account gets a task with the same region string, a false flag and no
                    // per-keyword dictionary.
                    BidShowRankManager.SetKeywordTask(account, this.Device
                           , region, item.Value, false, null);
                }

                // Setting DialogResult closes the window and reports success to the caller.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("出价，检查排名开始检查失败" , ex);
                MessageDialog.Show("出价，检查排名开始检查失败" ,"提示");
            }
        }
    }
}
