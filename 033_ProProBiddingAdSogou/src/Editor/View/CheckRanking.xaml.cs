/*
 * Dialog that asks for one region shared by the selected keywords, then queues a Sogou ranking
 * query for each keyword in that region. The constructor stores the keywords and account id, wires
 * the province box and calls InitLoadingRegions. That method fetches the regions common to the
 * keywords' plans and fills the province list, and selecting a province fills the city list. When
 * no shared region is found, SetDefaultRegions shows a placeholder and disables the show button.
 * The click handler uses the city code if one is set, else the province code, queues one task per
 * keyword and closes with a true result.
 */
using Pro.API;
using Pro.Bll;
using Pro.Common;
using MelriRio;
using MelriRio.Controls;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MRegionCodeItem = Jwsem.sogouapi.Common.MRegionCodeItem;
using MRegionProvinceItem = Jwsem.sogouapi.Common.MRegionProvinceItem;

namespace Pro.ProBiddingAd.Sogou.Editor.View
{
    /// <summary>
    /// CheckRanking.xaml 的交互逻辑
    /// </summary>
    public partial class CheckRanking : FixedWindow
    {
        public CheckRanking(List<EditorItemInf> editorItemList, long Accountid)
        {
            InitializeComponent();
            this.ComboBox_Region.SelectedValuePath = "areacode";
            this.ComboBox_Region.DisplayMemberPath = "areaname";

            this.ComboBox_RegionCity.SelectedValuePath = "areacode";
            this.ComboBox_RegionCity.DisplayMemberPath = "areaname";
            // Subscribed before InitLoadingRegions so that the SelectedIndex set there already
            // fills the city box.
            this.ComboBox_Region.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Region_SelectionChanged);
            // A null list keeps the empty default, so the count below and the later loops never
            // see null.
            if (null != editorItemList)
            {
                this.SelectedKeywords = editorItemList;
            }

            this.AdvancedPanel_Descript.Digital = this.SelectedKeywords.Count;
            // Must be set before InitLoadingRegions, which passes this key to the region lookup;
            // the click handler parses it back into AccountId.
            DBSogouKey.Key = Accountid.ToString();
            InitLoadingRegions();

            this.Button_Show.Click += Btn_Ranking_Click;
        }

        void ComboBox_Region_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MRegionCodeItem MRegionCodeItemModel = ComboBox_Region.SelectedItem as MRegionCodeItem;

            // Also catches the placeholder string added by SetDefaultRegions, which is not an
            // MRegionCodeItem, so AllRegionDic is not read while it may still be null.
            if (null == MRegionCodeItemModel)
            {
                return;
            }
            if (!this.AllRegionDic.ContainsKey(MRegionCodeItemModel.areacode))
            {
                return;
            }
            if (this.AllRegionDic[MRegionCodeItemModel.areacode].CityItems.Count > 0)
            {
                this.ComboBox_RegionCity.IsEnabled = true;
                this.ComboBox_RegionCity.Visibility = Visibility.Visible;
                this.ComboBox_RegionCity.ItemsSource = this.AllRegionDic[MRegionCodeItemModel.areacode].CityItems;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
            else
            {
                // This entry sets only areaname; SelectedValue reads its areacode, and when that
                // is null or empty the click handler falls back to the province code.
                this.ComboBox_RegionCity.ItemsSource = new List<MRegionCodeItem>() { new MRegionCodeItem() { areaname = "无" } };
                this.ComboBox_RegionCity.IsEnabled = false;
                this.ComboBox_RegionCity.Visibility = Visibility.Visible;
                this.ComboBox_RegionCity.SelectedIndex = 0;
            }
        }

        private void InitLoadingRegions()
        {
            if (this.SelectedKeywords.Count <= 0)
            {
                SetDefaultRegions();
                return;
            }

            // One plan id per keyword, so keywords from the same plan repeat the id.
            List<string> planids = new List<string>();
            foreach (var item in this.SelectedKeywords)
            {
                planids.Add(item.PlanID.ToString());
            }
            // The dictionary keys are looked up with the province box's SelectedValue (areacode)
            // in the selection handler to find CityItems.
            this.AllRegionDic = BiddingGetPlanRegions.GetRepeatRegionsByPlanid(this.DBSogouKey, planids);

            this.AllRegionList = new List<MRegionCodeItem>();
            foreach (var key in this.AllRegionDic.Keys)
            {
                this.AllRegionList.Add(AllRegionDic[key].ProvinceItem);
            }
            if (this.AllRegionList.Count <= 0)
            {
                SetDefaultRegions();
                return;
            }
            this.ComboBox_Region.ItemsSource = this.AllRegionList;
            if (this.ComboBox_Region.Items.Count <= 0)
            {
                SetDefaultRegions();
                return;
            }
            else if (this.ComboBox_Region.Items.Count == 2)
            {
                // With exactly two provinces, index 1 is preselected; with one, or three or more,
                // index 0 is.
                this.ComboBox_Region.SelectedIndex = 1;
            }
            else
            {
                this.ComboBox_Region.SelectedIndex = 0;
            }
        }

        private void SetDefaultRegions()
        {
            // Adds a plain string rather than a region item, so the click handler detects it by
            // its text and the selection handler ignores it.
            this.ComboBox_Region.Items.Add("请选择");
            this.ComboBox_Region.SelectedIndex = 0;
            this.AdvancedPanel_Descript.DescText = "选择的关键词中投放地域没有重叠,请重新选择!";
            this.Button_Show.IsEnabled = false;
        }

        List<EditorItemInf> SelectedKeywords = new List<EditorItemInf>();

        List<MRegionCodeItem> AllRegionList;
        Dictionary<string, MRegionProvinceItem> AllRegionDic;

        private DBKey DBBiddingKey = new DBKey() { Type = DBType.AccountBidding, Key = string.Empty };
        private DBKey DBSogouKey = new DBKey() { Type = DBType.SEMSogou };
        private void Btn_Ranking_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (null == this.ComboBox_Region.SelectedItem || this.ComboBox_Region.Items.Count <= 0)
                {
                    SetDefaultRegions();
                    return;
                }
                // The box text equals this placeholder only after SetDefaultRegions has run.
                if (this.ComboBox_Region.Text == "请选择")
                {
                    MessageDialog.Show("选择的关键词中没有相同的投放地域,请重新选择！", "提示");
                    return;
                }
                string addAreaCode = string.Empty;
                // A selected city code takes priority; for a province with cities, the first
                // city's code is sent unless another city is chosen.
                if (this.ComboBox_RegionCity.Items.Count > 0 && null != this.ComboBox_RegionCity.SelectedValue)
                {
                    addAreaCode = this.ComboBox_RegionCity.SelectedValue.ToString();
                }

                if (string.IsNullOrEmpty(addAreaCode))
                {
                    addAreaCode = this.ComboBox_Region.SelectedValue.ToString();
                }

                //加入指令
                foreach (var item in this.SelectedKeywords)
                {
                    // Each keyword gets its own task starting at Rank 0 in the querying state; all
                    // tasks share the same region code and account key.
                    BiddingShowRankManager.SetKeywordTask(new SetKeywordModule()
                    {
                        DBkey = this.DBSogouKey,
                        AccountId = Convert.ToInt64(DBSogouKey.Key),
                        GroupId = item.GroupId,
                        Keyword = item.Keyword,
                        KeywordId = item.KeywordId,
                        Keyworduuid = item.Keyworduuid,
                        Region = addAreaCode,
                        Rank = 0,
                        State = RankSate.查询中,
                        BiddingRank = new GetSogouRank(),
                    });
                }
                // Closes the dialog with success only after every task was queued; an exception
                // from any task skips this, leaving the tasks queued so far in place and the
                // dialog open.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                // Failures are logged and shown to the user but not rethrown, so the window stays
                // usable.
                MyLog.BiddingSogou.Print.Error("查看排名失败！", ex);
                MessageDialog.Show("查看排名失败！", "提示");
            }
        }
    }
}
