/*
 * Opens a rank-check dialog for a set of keywords grouped under numeric keys. The constructor adds
 * up the keywords and checks whether any key allows city-level regions. It then loads the regions
 * that the keywords share into the province box. Changing the province fills the city box. The
 * show button sends one rank task per key, using the chosen region code. The SelectionChanged
 * handler is attached before the regions load, so the first province selection already fills the
 * city box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pro.API;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using Pro.Model;
using Pro.Model.Enum;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Sogou;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;
using Pro.Log;
using System.Linq;
using Pro.API.Sogou;
using MRegionCodeItem = Jwsem.sogouapi.Common.MRegionCodeItem;
using MRegionProvinceItem = Jwsem.sogouapi.Common.MRegionProvinceItem;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    public partial class CheckRanking : FixedWindow
    {
        /// <summary>
        /// Province items taken from AllRegionDic in key order and bound to ComboBox_Region; the
        /// handler later finds each one again by its areacode.
        /// </summary>
        private List<MRegionCodeItem> AllRegionList;
        /// <summary>
        /// 需要批量操作的关键词字典集合key:计划ID  value:关键词集合
        /// </summary>
        private Dictionary<long, List<string>> targetDic = null;

        /// <summary>
        /// 需要批量操作的关键词定向类型,包括关键词的Id
        /// </summary>
        private Dictionary<string, MRegionProvinceItem> AllRegionDic;

        /// <summary>
        /// 是否是移动设备
        /// </summary>
        private bool? _isMobile;

        /// <summary>
        /// 是否显示城市列表
        /// </summary>
        private bool IsDisplayCity = false;

        private DBKey DBBiddingKey = new DBKey()
        {
            Type = DBType.SogouBidding,
            Key = string.Empty
        };

        public CheckRanking(Dictionary<long, List<string>> TarList, bool? ismobile)
        {
            this.InitializeComponent();
           
            _isMobile = ismobile;
            // With areacode as the value path, SelectedValue on both boxes is the region code that
            // Btn_Ranking_Click sends.
            ComboBox_Region.SelectedValuePath = "areacode";
            ComboBox_Region.DisplayMemberPath = "areaname";

            ComboBox_RegionCity.SelectedValuePath = "areacode";
            ComboBox_RegionCity.DisplayMemberPath = "areaname";

            // Attached before InitLoadingRegions, so setting SelectedIndex there fires this
            // handler and fills the city box at once.
            this.ComboBox_Region.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(ComboBox_Region_SelectionChanged);

            // Total keywords across all keys, shown in the panel; for example, keys holding 3 and
            // 2 keywords give 5.
            int indexKw= 0;
            foreach(KeyValuePair<Int64,List<string>> item in TarList)
            {
                indexKw = indexKw + item.Value.Count;
                // One qualifying key is enough to set IsDisplayCity, and nothing sets it back to
                // false.
                if (Pro.API.Sogou.RegionBiddingManager.isSmallAccount(item.Key, "region_city"))
                {
                    IsDisplayCity = true;
                }
            }
            targetDic = TarList;
            AdvancedPanel_Descript.Digital = indexKw;

            //加载地域
            InitLoadingRegions();

            //查看排名
            this.Button_Show.Click += new RoutedEventHandler(Btn_Ranking_Click);
        }

        private void ComboBox_Region_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The as-cast yields null for the plain "请选择" string that SetDefaultRegions adds, so
            // the placeholder leaves the city box untouched.
            MRegionCodeItem item = this.ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (item==null)
            {
                return;
            }
            if (!AllRegionDic.ContainsKey(item.areacode))
            {
                return;
            }
            if(AllRegionDic[item.areacode].CityItems.Count>0 ){
                this.ComboBox_RegionCity.IsEnabled=true;
                // Only visibility depends on IsDisplayCity. The first city is selected even while
                // the box is collapsed, and the click handler sends that city's code only when
                // IsDisplayCity is set.
                if (IsDisplayCity)
                {
                    this.ComboBox_RegionCity.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ComboBox_RegionCity.Visibility = Visibility.Collapsed;
                }
                this.ComboBox_RegionCity.ItemsSource = AllRegionDic[item.areacode].CityItems;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                // Placeholder entry, so the box shows text while it is disabled and hidden.
                this.ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "无" } };
                this.ComboBox_RegionCity.IsEnabled = false;
                this.ComboBox_RegionCity.Visibility = Visibility.Collapsed;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
        }

        private void InitLoadingRegions()
        {
            //首先需要判断选择的关键词是否有相同的地域
            if (targetDic == null || targetDic.Count <= 0)
            {
                SetDefaultRegions();
            }
            else
            {
                // The result is keyed by the same string that the selection handler looks up as
                // areacode; each value carries a province item and its city list.
                AllRegionDic = BiddingGetPlanRegions.GetRegionsByKeywordid(targetDic);
                AllRegionList = new List<MRegionCodeItem>();
                foreach (string rItem in AllRegionDic.Keys)
                {
                    AllRegionList.Add(AllRegionDic[rItem].ProvinceItem);
                }
                if (AllRegionList.Count <= 0)
                {
                    SetDefaultRegions();
                    return;
                }

                ComboBox_Region.ItemsSource = AllRegionList;
                if (ComboBox_Region.Items.Count <= 0)
                {
                    SetDefaultRegions();
                }
                else
                {
                    //选择的关键词投放地域集合有且只有1种的话
                    if (ComboBox_Region.Items.Count == 2)
                    {
                        ComboBox_Region.SelectedIndex = 1;
                    }
                    else
                    {
                        ComboBox_Region.SelectedIndex = 0;
                    }
                }
            } 
        }

        /// <summary>
        /// Adds the placeholder straight to Items, shows the no-overlap message and disables the
        /// show button, so no rank task can start.
        /// </summary>
        private void SetDefaultRegions()
        { 
            this.ComboBox_Region.Items.Add("请选择");
            ComboBox_Region.SelectedIndex = 0;
            this.AdvancedPanel_Descript.DescText = "选择的关键词中投放地域没有重叠,请重新选择!";
            Button_Show.IsEnabled = false;
        }

        #region 查看排名
        /// <summary>
        /// 查看排名
        /// </summary>
        private void Btn_Ranking_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //首先需要判断选择的关键词是否有相同的地域
                if (this.ComboBox_Region.SelectedItem == null || this.ComboBox_Region.Items.Count <= 0)
                {
                    SetDefaultRegions();
                    return;
                }

                if (this.ComboBox_Region.Text == "请选择")
                {
                    MessageDialog.Show("选择的关键词中没有相同的投放地域,请重新选择！", "提示");
                    return;
                }

                string showRegionCode = string.Empty;

                // The city code is used only when city display is allowed and a city is selected.
                // Otherwise the province's code is used; for example, with IsDisplayCity false,
                // the collapsed city box's selected city is ignored.
                if (IsDisplayCity && this.ComboBox_RegionCity.Items.Count > 0 && this.ComboBox_RegionCity.SelectedValue != null)
                {
                    showRegionCode =this.ComboBox_RegionCity.SelectedValue.ToString();

                }

                if (string.IsNullOrEmpty(showRegionCode))
                {
                    showRegionCode = this.ComboBox_Region.SelectedValue.ToString();

                }
                
                // One task per key: the key becomes a Sogou DBKey, and the task gets that key's
                // keyword list with the same region code and device flag.
                foreach (var item in targetDic)
                {
                    //依次查看目标中关键词的排名
                    BiddingShowRankManager.SetKeywordTask(new DBKey()
                    {
                        Type = DBType.Sogou,
                        Key = item.Key.ToString()
                    }, showRegionCode, new GetSogouRank(),_isMobile,item.Value);
                }

                // Setting DialogResult closes the dialog and reports success to the caller.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown, and the dialog stays open.
                MyLog.BiddingSogou.Print.Error("查看排名失败！", ex);
                MessageDialog.Show("查看排名失败！", "提示");
            }
        }
        #endregion
    }
}
