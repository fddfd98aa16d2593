/*
 * Builds a three-level region tree (a nationwide root, provinces, cities) from
 * RegionBiddingManager data and shows it in a combo box drop-down with tri-state check boxes. Each
 * node's check event goes to Control_ViewEventHandle, which pushes a parent's state down to its
 * children and recomputes parent states from their children. Typing in the search box filters the
 * province list by name or pinyin prefix and records which provinces matched. Confirming writes
 * the chosen codes into cityCodesList and a comma-joined label. Closing the drop-down rebuilds the
 * check states from cityCodesList, so unconfirmed clicks are dropped.
 */
using Jwsem.qh360api.Common;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.AttachedProperty;
using Pro.Bidding.Model.Manager;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pro.BidQH360.Client.Controls.RegionSelectComboBox
{
    public partial class RegionSelectComboBoxControl : UserControl
    {
        /// <summary>
        /// Province Ids that passed the current search filter; filled as a side effect while the
        /// view evaluates the filter and read by GetSelectedCityCodes while isSearching is true.
        /// </summary>
        List<long> groupIdList = new List<long>();
        /// <summary>
        /// City Ids under provinces that passed the search filter, collected alongside groupIdList.
        /// </summary>
        List<long> cityIdList = new List<long>();
        /// <summary>
        /// True while the search box holds non-blank text; GetSelectedCityCodes then only counts
        /// provinces listed in groupIdList.
        /// </summary>
        Boolean isSearching = false;
       
        public RegionSelectComboBoxControl()
        {
            groupIdList = new List<long>();
            cityIdList = new List<long>();
            isSearching = false;
            cityCodesList = new List<int>();
            InitializeComponent();
            LoadRegionDatas();
        }
        /// <summary>
        /// Last confirmed selection of province and city codes; ReloadData restores the tree's
        /// check states from it.
        /// </summary>
        List<int> cityCodesList = new List<int>();
        /// <summary>
        /// The caller's list is stored as the same reference, not a copy, and must be assigned
        /// before LoadRegionDatas, which reads it to set the initial check states.
        /// </summary>
        public RegionSelectComboBoxControl(List<int> cityCodes)
        {
            groupIdList = new List<long>();
            cityIdList = new List<long>();
            isSearching = false;
            cityCodesList = new List<int>();
            InitializeComponent();
            cityCodesList = cityCodes;
            LoadRegionDatas();
        }
        /// <summary>
        /// Runs on the dispatcher and always returns 0. A root change is copied to every province,
        /// a province change to its cities, and after a province or city change the states above it
        /// are recomputed: true when every child is true, false when none is, and null
        /// (indeterminate) otherwise.
        /// </summary>
        int Control_ViewEventHandle(object sender)
        {
            TreeViewItemEx treeView = sender as TreeViewItemEx;
            if (treeView == null)
                return 0;
            Dispatcher.Invoke(() => {
                if(treeView.Items != null)
                {
                   switch(treeView.ItemType)
                   {
                            // Uses the IsSelected property rather than SetSelected, so each
                            // province can react to the change in turn.
                            case  TreeItemType.AllRegion:
                               foreach (TreeViewItemEx item in treeView.Items)
                               {
                                   item.IsSelected = treeView.IsSelected;
                               } break;
                           case  TreeItemType.Province: 
                                 foreach (TreeViewItemEx item in treeView.Items)
                                 {
                                     item.SetSelected(treeView.IsSelected);
                                 }
                                //如果父节点没有设置选中状态，在子节点选中时，判断父节点的选择状态
                                if(treeView.ParentItem != null)
                                {
                                   // Skips the recount while the root is itself pushing a state
                                   // down; this return leaves only the dispatched lambda.
                                   if (treeView.ParentItem.IsSelecting)
                                    {
                                        return;
                                    }
                                   bool flag = false;
                                   int selectedCount = 0;
                                   // Any indeterminate province makes the root indeterminate;
                                   // otherwise the true count decides. Example: 3 of 34 provinces
                                   // true and the rest false gives 3, neither 0 nor 34, so the
                                   // root becomes null.
                                   for (int i = 0; i < treeView.ParentItem.Items.Count; i++)
                                   {
                                       if(treeView.ParentItem.Items[i].IsSelected == null)
                                       {
                                           flag = true;
                                           break;
                                       }
                                       else if (treeView.ParentItem.Items[i].IsSelected == true)
                                       {
                                           selectedCount++;
                                       }
                                   }
                                   if(flag)
                                   {
                                       treeView.ParentItem.SetSelected(null);
                                   }
                                   else if (selectedCount == 0)
                                   {
                                       treeView.ParentItem.SetSelected(false);
                                   }
                                   else if (selectedCount == treeView.ParentItem.Items.Count)
                                   {
                                       treeView.ParentItem.SetSelected(true);
                                   }
                                   else
                                   {
                                       treeView.ParentItem.SetSelected(null);
                                   }
                                }
                               break;
                           case  TreeItemType.City:
                                //当城市选值状态时，也判断是否需要设置省节点的选择状态
                                if (treeView.ParentItem != null)
                                {
                                    // Skips the recount while the province is pushing its own
                                    // state down to its cities.
                                    if (treeView.ParentItem.IsSelecting)
                                    {
                                        break;
                                    }
                                    int selectedSubCount = 0; int haveSelectedSubCount = 0;
                                    // Cities have no children, so only true values are counted: 2
                                    // of 2 true gives true, 1 of 2 gives null, 0 gives false.
                                    for (int i = 0; i < treeView.ParentItem.Items.Count; i++)
                                    {
                                        if (treeView.ParentItem.Items[i].IsSelected == true)
                                            haveSelectedSubCount++;
                                    }
                                    if (haveSelectedSubCount > 0)
                                    {
                                        if (haveSelectedSubCount == treeView.ParentItem.Items.Count)
                                            treeView.ParentItem.SetSelected(true);
                                        else
                                            treeView.ParentItem.SetSelected(null);
                                    }
                                    else
                                    {
                                        treeView.ParentItem.SetSelected(false);
                                    }
                                    //AllRegion 
                                    if(treeView.ParentItem.ParentItem != null)
                                    { 
                                        bool flag = false;
                                        int selectedCount = 0;
                                        for (int i = 0; i < treeView.ParentItem.ParentItem.Items.Count; i++)
                                        {
                                            if (treeView.ParentItem.ParentItem.Items[i].IsSelected == null)
                                            {
                                                flag = true;
                                                break;
                                            }
                                            else if (treeView.ParentItem.ParentItem.Items[i].IsSelected == true)
                                            {
                                                selectedCount++;
                                            }
                                        }
                                        if (flag)
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(null);
                                        }
                                        else if (selectedCount == 0)
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(false);
                                        }
                                        else if (selectedCount == treeView.ParentItem.ParentItem.Items.Count)
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(true);
                                        }
                                        else
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(null);
                                        }
                                    }
                                }
                               break;
                   }
                }
            
            });
            return 0;
        }

        /// <summary>
        /// An empty or blank search both clears isSearching and reaches SearchRegionData with an
        /// empty value, which restores the unfiltered list.
        /// </summary>
        private void TxtSearchKeyWord_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt is null)
            {
                return;
            }
            this.isSearching = !string.IsNullOrEmpty(txt.Text.Trim());
            this.SearchRegionData(txt.Text.Trim());
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.OkProcess();
        }

        /// <summary>
        /// Only closes the drop-down; the checks made since the last confirmation are then undone
        /// by ReloadData when the drop-down closes.
        /// </summary>
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            this.RegionComboBox_Default.IsDropDownOpen = false;
        }

        private void RegionComboBox_Default_DropDownClosed(object sender, EventArgs e)
        {
            ReloadData();
        }

        /// <summary>
        /// Builds a province-to-city model from RegionBiddingManager. A province is flagged
        /// selected when its own code or any of its cities' codes is in selectedCodes.
        /// </summary>
        MBidRegionItemViews GetRegionComboxItemViewsOrder(List<int> selectedCodes)
        {
            MBidRegionItemViews model = new MBidRegionItemViews();
            var provinces = RegionBiddingManager.AllRegionList;
            foreach (var s in provinces)
            {
                int pkcode = StringExtensions.ToInt(s.areacode);
                string pkname = s.areaname;

                // The entry with code "0" is skipped; the nationwide root is created separately in
                // LoadRegionDatas.
                if (s.areacode == "0")
                {
                    continue;
                }
                if (s.arealevel == "0")   //省
                {
                    MBidRegionItemView provinceModel = new MBidRegionItemView();
                    provinceModel.RegionCode = pkcode;
                    provinceModel.RegionText = pkname;
                    // A city match below sets the province flag as well, so a province is never
                    // left unflagged above a flagged city.
                    if (selectedCodes.Contains(s.areacode.ToInt()))
                    {
                        provinceModel.IsSelected = true;
                    }
                    var cities = RegionBiddingManager.GetCityRegions(pkcode.ToString());
                    if (cities != null && cities.Count > 0)
                    {
                        foreach (var c in cities)
                        {
                            MBidRegionItemView cityModel = new MBidRegionItemView();
                            cityModel.ParentItem = provinceModel;
                            cityModel.RegionCode = StringExtensions.ToInt(c.areacode);
                            cityModel.RegionText = c.areaname;
                            if (selectedCodes.Contains(cityModel.RegionCode))
                            {
                                cityModel.IsSelected = true;
                                provinceModel.IsSelected = true;
                            }
                            if (provinceModel.Citys is null)
                                provinceModel.Citys = new ObservableCollection<MBidRegionItemView>();
                            provinceModel.Citys.Add(cityModel);
                        }

                    }
                    model.Provinces.Add(provinceModel);

                }

            }
            return model;
        }

        /// <summary>
        /// The model is requested with an empty code list, so its flags stay false here; initial
        /// check states come from cityCodesList instead. Example: with cityCodesList {1101}, only
        /// the city node with Id 1101 starts checked. Failures are logged and leave the combo box
        /// without items.
        /// </summary>
        void LoadRegionDatas()
        {
            try
            {
                TreeViewItemEx treeAll = new TreeViewItemEx { Header = "全国", ItemType = TreeItemType.AllRegion, Id = 0 };
                treeAll.IsExpanded = true;
                treeAll.OnViewItemChecked += Control_ViewEventHandle;
                var model = GetRegionComboxItemViewsOrder(new List<int>());
                if (model.Provinces != null && model.Provinces.Count > 0)
                {
                    foreach (var item in model.Provinces)
                    {
                        TreeViewItemEx tree = new TreeViewItemEx
                        {
                            Header = item.RegionText,
                            ItemType = TreeItemType.Province,
                            Id = item.RegionCode,
                            ParentItem = treeAll,
                            IsSelected = cityCodesList.Contains(item.RegionCode)
                        };
                        tree.OnViewItemChecked += Control_ViewEventHandle;
                        if (item.Citys != null && item.Citys.Count > 0)
                        {
                            foreach (var city in item.Citys)
                            {
                                TreeViewItemEx treeV = new TreeViewItemEx
                                {
                                    Header = city.RegionText,
                                    ItemType = TreeItemType.City,
                                    Id = city.RegionCode,
                                    ParentItem = tree,
                                    IsSelected = cityCodesList.Contains(city.RegionCode)
                                };
                                treeV.OnViewItemChecked += Control_ViewEventHandle;
                                tree.Items.Add(treeV);
                            }
                   
                            // Assigning the first city its current value leaves the data
                            // unchanged, so its effect comes only from the IsSelected setter,
                            // through which the province state can be recomputed from its cities;
                            // Items[0] exists because Citys was checked to be non-empty.
                            tree.Items[0].IsSelected = tree.Items[0].IsSelected; 
                        }
                        treeAll.Items.Add(tree);
                    }

                    // ItemsSource is set on the main form's thread and holds the root as its
                    // single item, which ReloadData, SearchRegionData and GetSelectedCityCodes
                    // read as Items[0].
                    InvokeHelper.Invoke(SetMainManager.MainForm, () => {
                        RegionComboBox_Default.ItemsSource = new ObservableCollection<TreeViewItemEx> { treeAll };
                    }, "", 0);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("省市地区加载失败！", ex);
            }
        }

        /// <summary>
        /// Turns the current check states into the confirmed selection, then shows the comma-joined
        /// names both as the label and as the tooltip.
        /// </summary>
        private void OkProcess()
        {
            this.cityCodesList = GetSelectedCityCodes(out string citynames);
            ExComboBox.SetLabelText(this.RegionComboBox_Default, citynames);
            this.RegionComboBox_Default.ToolTip = citynames;
            this.RegionComboBox_Default.IsDropDownOpen = false;
        }

        /// <summary>
        /// Needs LoadRegionDatas to have filled the combo box, as Items[0] is cast without a check.
        /// Provinces and cities are reset from cityCodesList, and OkProcess then rebuilds
        /// cityCodesList from the restored tree, so the stored list matches what
        /// GetSelectedCityCodes would report.
        /// </summary>
        void ReloadData()
        {
            TreeViewItemEx treeAll = (TreeViewItemEx)RegionComboBox_Default.Items[0];
            foreach (TreeViewItemEx item in treeAll.Items)
            {
                item.IsSelected = cityCodesList.Contains((int)item.Id);

                foreach (TreeViewItemEx treeV in item.Items)
                {
                    treeV.SetSelected(cityCodesList.Contains((int)treeV.Id));
                }
                if (item.Items.Count > 0)
                {
                    // Re-assigning the last city its own value, as LoadRegionDatas does with the
                    // first one, lets the IsSelected setter bring the province in line with the
                    // states just set on its cities.
                    item.Items[item.Items.Count - 1].IsSelected = item.Items[item.Items.Count - 1].IsSelected;
                }
            }
            OkProcess();
        }

        //搜索地区数据
        private void SearchRegionData(string value)
        {
            try
            {
                if (!(RegionComboBox_Default.Items.Count > 0))
                {
                    return;
                }
                groupIdList.Clear();
                cityIdList.Clear();
                TreeViewItemEx treeAll = (TreeViewItemEx)RegionComboBox_Default.Items[0];
                ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(treeAll.Items);
                if (view != null)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        view.Filter = MatchAllRegions;
                    }
                    else
                    {
                        view.Filter = item =>
                        {
                            TreeViewItemEx tree = item as TreeViewItemEx;

                            // A direct match tests whether the header contains the lowercased
                            // search text.
                            bool isMatched = tree != null && !string.IsNullOrEmpty(tree.Header.ToLower()) && tree.Header.Contains(value.ToLower());
                            if (!isMatched)
                            {
                                // Otherwise a search without Chinese characters is uppercased and
                                // compared, character by character, as a prefix of HeaderPinyin.
                                // Example: "ab" becomes "AB" and matches "ABC" but not "ACB"; text
                                // longer than HeaderPinyin never matches.
                                if (value.Length > tree.HeaderPinyin.Length)
                                {
                                    return false;
                                }
                                if (!MyTools.IsExistChinese(value))
                                {
                                    value = value.ToUpper();
                                    char[] vstrCahrs = value.ToArray();
                                    int index = 0;
                                    foreach (var ch in vstrCahrs)
                                    {
                                        if (tree.HeaderPinyin[index] != ch)
                                        {
                                            return false;
                                        }
                                        index++;
                                    }
                                    isMatched = true;
                                }
                            }
                            if (isMatched)
                            {
                                // Only matched provinces are recorded, along with all their
                                // cities, so GetSelectedCityCodes can ignore provinces hidden by
                                // the search.
                                if (tree.ItemType == TreeItemType.Province)
                                {
                                    this.groupIdList.Add(tree.Id);
                                    if (tree.Items != null)
                                    {
                                        foreach (var i in tree.Items)
                                            this.cityIdList.Add(i.Id);
                                    }

                                }
                            }
                            return isMatched;
                        };
                    }

                }

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("搜索失败！", ex);
            }
        }

        /// <summary>
        /// Filter used for an empty search: it keeps every item and records Ids only for items of
        /// type Group.
        /// </summary>
        private bool MatchAllRegions(object item)
        {
            TreeViewItemEx tree = item as TreeViewItemEx;
            if (tree != null && tree.ItemType == TreeItemType.Group)
            {
                this.groupIdList.Add(tree.Id);
                foreach (TreeViewItemEx city in tree.Items)
                    this.cityIdList.Add(city.Id);
            }
            return true;
        }

        /// <summary>
        /// 获取选择的地市CODE
        /// </summary>
        public List<int> GetSelectedCityCodes(out string citynames)
        {
            citynames = string.Empty;
            List<int> list = new List<int>();
            TreeViewItemEx treeAll = (TreeViewItemEx)RegionComboBox_Default.Items[0];
            foreach (TreeViewItemEx provinceItem in treeAll.Items)
            {
                // Only false is skipped; a null (partly checked) province still counts.
                if (provinceItem.IsSelected == false)
                    continue;

                // The code of a province that has cities is added, but its name is not; the names
                // of its checked cities are listed instead.
                if (provinceItem.Items != null && provinceItem.Items.Count > 0 && (!isSearching || groupIdList.Contains(provinceItem.Id)))
                    list.Add((int)provinceItem.Id);
                //子项为null时
                if (provinceItem.Items == null || provinceItem.Items.Count <= 0)
                {
                    //搜索时，未选择的分组不予记录
                    if (!isSearching || groupIdList.Contains(provinceItem.Id))
                    {
                        // A province without cities stands for itself, so both its code and its
                        // name are recorded.
                        list.Add((int)provinceItem.Id);
                        citynames += provinceItem.Header + ",";
                    }
                    continue;
                }
                // While searching, the cities of a province are read only if that province passed
                // the filter.
                if (isSearching)
                {
                    if (groupIdList.Contains(provinceItem.Id))
                    {
                        foreach (TreeViewItemEx treeV in provinceItem.Items)
                        {
                            if (treeV.IsSelected == true)
                            {
                                list.Add((int)treeV.Id);
                                citynames += treeV.Header + ",";
                            }
                        }
                    }
                        
                }
                else
                {
                    foreach (TreeViewItemEx treeV in provinceItem.Items)
                    {
                        if (treeV.IsSelected == true)
                        {
                            list.Add((int)treeV.Id);
                            citynames += treeV.Header + ",";
                        }
                    }
                }
            }
            // Drops the trailing comma left by the loop; an empty result stays empty.
            citynames = citynames.Length > 0 ? citynames.Substring(0, citynames.Length - 1) : citynames;
            return list;

        }

        /// <summary>
        /// Replaces the confirmed selection with the caller's list, the same reference, and applies
        /// it to the tree and the label at once.
        /// </summary>
        public void Reload(List<int> regionCodes)
        {
            this.cityCodesList = regionCodes;
            ReloadData();
        }

        /// <summary>
        /// Returns the label text last written by OkProcess.
        /// </summary>
        public string GetSelRegionText()
        {
            return ExComboBox.GetLabelText(RegionComboBox_Default);
        }
         
    }
}
