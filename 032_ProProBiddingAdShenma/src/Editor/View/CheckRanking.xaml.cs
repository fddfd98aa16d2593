/*
 * Lets the user pick a region and queue ranking checks for keywords grouped by account id. The
 * constructor totals the keywords for display and loads the provinces that BiddingGetPlanRegions
 * returns for those accounts. Choosing a province fills the city box from the same dictionary. On
 * show, the city code, or the province code when no city value exists, is passed with each
 * account's keywords to BiddingShowRankManager.SetKeywordTask, one task per account. When no
 * region is available a placeholder entry is shown and the button is disabled.
 */
using Pro.API;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.API.Shenma;

namespace Pro.ProBiddingAd.Shenma.Editor.View
{
    public partial class CheckRanking : FixedWindow
    {
        private List<MRegionCodeItem> AllRegionList;
        private Dictionary<long, List<string>> targetDic;
        private Dictionary<string, MRegionProvinceItem> AllRegionDic;
        /// <summary>
        /// Set to true in the constructor and passed unchanged to every queued task.
        /// </summary>
        private bool? _isMobile;

        public CheckRanking(Dictionary<long, List<string>> TarList)
        {
            InitializeComponent();
            _isMobile = true;
            // Both boxes bind to MRegionCodeItem's areacode and areaname, so SelectedValue is the
            // region code that Btn_Ranking_Click sends.
            ComboBox_Region.SelectedValuePath = "areacode";
            ComboBox_Region.DisplayMemberPath = "areaname";
            ComboBox_RegionCity.SelectedValuePath = "areacode";
            ComboBox_RegionCity.DisplayMemberPath = "areaname";
            ComboBox_Region.SelectionChanged += ComboBox_Region_SelectionChanged;
            int keywordCount = 0;
            foreach (KeyValuePair<long, List<string>> pair in TarList)
            {
                // For example, {1: ["a","b"], 2: ["c"]} gives 3.
                keywordCount += pair.Value.Count;
            }
            targetDic = TarList;
            AdvancedPanel_Descript.Digital = keywordCount;
            InitLoadingRegions();
            Button_Show.Click += Btn_Ranking_Click;
        }

        private void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MRegionCodeItem province = ComboBox_Region.SelectedItem as MRegionCodeItem;
            if (province == null)
            {
                return;
            }
            // AllRegionDic is keyed by province areacode. A province missing from it leaves the
            // city box as it was.
            if (!AllRegionDic.ContainsKey(province.areacode))
            {
                return;
            }
            if (AllRegionDic[province.areacode].CityItems.Count > 0)
            {
                ComboBox_RegionCity.IsEnabled = true;
                ComboBox_RegionCity.ItemsSource = AllRegionDic[province.areacode].CityItems;
                ComboBox_RegionCity.SelectedIndex = 0;
                return;
            }
            // This placeholder item has no areacode set, so its SelectedValue is null and the
            // click handler falls back to the province code.
            ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "无" } };
            ComboBox_RegionCity.IsEnabled = false;
            ComboBox_RegionCity.SelectedIndex = 0;
        }

        private void InitLoadingRegions()
        {
            if (targetDic == null || targetDic.Count <= 0)
            {
                SetDefaultRegions();
                return;
            }
            // AllRegionDic is filled only here. When SetDefaultRegions runs instead, the box holds
            // a plain string, and the selection handler returns before it ever touches the
            // dictionary.
            AllRegionDic = BiddingGetPlanRegions.GetRegionsByAccountDic(targetDic);
            AllRegionList = new List<MRegionCodeItem>();
            foreach (string areaCode in AllRegionDic.Keys)
            {
                AllRegionList.Add(AllRegionDic[areaCode].ProvinceItem);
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
                return;
            }
            // With exactly two provinces the second one is preselected; with any other count the
            // first is.
            if (ComboBox_Region.Items.Count == 2)
            {
                ComboBox_Region.SelectedIndex = 1;
                return;
            }
            ComboBox_Region.SelectedIndex = 0;
        }

        private void SetDefaultRegions()
        {
            // The placeholder text is what Btn_Ranking_Click compares against ComboBox_Region.Text
            // to detect that no region exists.
            ComboBox_Region.Items.Add("请选择");
            ComboBox_Region.SelectedIndex = 0;
            AdvancedPanel_Descript.DescText = "选择的关键词中投放地域没有重叠,请重新选择!";
            Button_Show.IsEnabled = false;
        }

        private void Btn_Ranking_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ComboBox_Region.SelectedItem == null || ComboBox_Region.Items.Count <= 0)
                {
                    SetDefaultRegions();
                    return;
                }
                if (ComboBox_Region.Text == "请选择")
                {
                    MessageDialog.Show("选择的关键词中没有相同的投放地域,请重新选择！", "提示");
                    return;
                }
                string region = string.Empty;
                if (ComboBox_RegionCity.Items.Count > 0 && ComboBox_RegionCity.SelectedValue != null)
                {
                    region = ComboBox_RegionCity.SelectedValue.ToString();
                }
                if (string.IsNullOrEmpty(region))
                {
                    region = ComboBox_Region.SelectedValue.ToString();
                }
                foreach (KeyValuePair<long, List<string>> pair in targetDic)
                {
                    // Each account gets its own Shenma key and a new GetShenmaRank instance, but
                    // all share the same region and mobile flag.
                    BiddingShowRankManager.SetKeywordTask(new DBKey() { Type = DBType.Shenma, Key = pair.Key.ToString() }, region, new GetShenmaRank(), _isMobile, pair.Value);
                }
                // DialogResult is set only after every task is queued. An exception leaves the
                // dialog open, with the error logged and shown.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("查看排名失败！", ex);
                MessageDialog.Show("查看排名失败！", "提示");
            }
        }
    }
}
