/*
 * Drop-down region picker that builds a three-level check tree: a nationwide root, then provinces,
 * then cities, all taken from RegionManagerSHC. OnItemChecked keeps each parent's check state in
 * step with its children. A search box filters provinces by text or by pinyin initials. The
 * confirmed selection is held in selectedRegionCodes: OkCheckedView copies the current checks into
 * it and writes the label, while the drop-down-closed handler runs ReFresh, which resets the
 * checks from that list and re-confirms, so edits made without OK are dropped. The search filter
 * fills cityNames as a side effect, and GetSelectedCityCodes uses that list to narrow its result
 * while a search is active.
 */
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.AttachedProperty;
using Pro.BidShenma.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Common;
using EventHandler = Pro.Common.EventHandler;
using DataGrid = System.Windows.Controls.DataGrid;
using UserControl = System.Windows.Controls.UserControl;

namespace Pro.BidShenma.Client.Controls.RegionSelectComboBox
{
    /// <summary>
    /// RegionSelectComboBoxControl.xaml 的交互逻辑
    /// </summary>
    public partial class RegionSelectComboBoxControl : UserControl
    {
        /// <summary>
        /// Ids of the provinces that matched the last non-empty search. The filter lambda clears
        /// and refills it, and GetSelectedCityCodes reads it only while IsCityNames is true.
        /// </summary>
        private List<long> cityNames = new List<long>();
        private List<long> districtNames = new List<long>();
        /// <summary>
        /// True while the search box holds non-blank text; it switches GetSelectedCityCodes to
        /// report only the provinces listed in cityNames.
        /// </summary>
        private bool IsCityNames = false;
        public RegionSelectComboBoxControl()
        {
            InitializeComponent();
            // No codes are supplied here, so selectedRegionCodes stays at its empty initial list
            // and the tree starts with nothing checked.
            InitRegionList();
        }
        public RegionSelectComboBoxControl(List<int> cityCodes)
        {
            InitializeComponent();
            // Must be assigned before InitRegionList, which reads this list to set each node's
            // initial IsSelected. The field initializer has already run, so this assignment
            // replaces the empty list.
            this.selectedRegionCodes = cityCodes;
            InitRegionList();
        }

        #region 变量
        /// <summary>
        /// 区域列表新模式-记录已选择的城市
        /// </summary>
        private List<int> selectedRegionCodes = new List<int>();
        #endregion

        #region 方法-窗体初始化
        /// <summary>
        /// 初始化区域列表
        /// </summary>
        private void InitRegionList()
        {
            try
            {
                // Root node with Id 0. GetRegionTreeList skips area entries whose code is 0, the
                // same value as this Id.
                TreeViewItemEx _treeAll = new TreeViewItemEx()
                {
                    Header = "全国",
                    Id = 0,
                    ItemType = TreeItemType.AllRegion,
                    IsExpanded = true,
                };
                // The root and every province and city node created below report check changes to
                // OnItemChecked, which pushes state down the tree and recomputes parents.
                _treeAll.OnViewItemChecked += new EventHandler.CallBackHandler(OnItemChecked);

                //获取数据
                MBidRegionItemViews regionList = GetRegionTreeList(new List<int>());
                // With no provinces the method returns before ItemsSource is set.
                // GetSelectedCityCodes, ReFresh and the filter all expect the root to be Items[0].
                if (regionList.Provinces == null || regionList.Provinces.Count <= 0)
                    return;
                foreach (var provinceItem in regionList.Provinces)
                {
                    // Initial checks come from selectedRegionCodes, not from the views' IsSelected
                    // flags, because GetRegionTreeList is given an empty list in this call.
                    var province = new TreeViewItemEx()
                    {
                        Header = provinceItem.RegionText,
                        ItemType = TreeItemType.Province,
                        Id = provinceItem.RegionCode,
                        ParentItem = _treeAll,
                        IsSelected = selectedRegionCodes.Contains(provinceItem.RegionCode)
                    };
                    province.OnViewItemChecked += new EventHandler.CallBackHandler(OnItemChecked);
                    if (provinceItem.Citys != null && provinceItem.Citys.Count > 0)
                    {
                        foreach (var cityItem in provinceItem.Citys)
                        {
                            var city = new TreeViewItemEx()
                            {
                                Header = cityItem.RegionText,
                                ItemType = TreeItemType.City,
                                Id = cityItem.RegionCode,
                                ParentItem = province,
                                IsSelected = selectedRegionCodes.Contains(cityItem.RegionCode)
                            };
                            city.OnViewItemChecked += new EventHandler.CallBackHandler(OnItemChecked);
                            province.Items.Add(city);
                        }
                        // Assigning the first city's value to itself leaves the value unchanged.
                        // Any effect comes from the IsSelected setter of TreeViewItemEx, so
                        // removing this line can change behaviour even though it reads like a
                        // no-op.
                        province.Items[0].IsSelected = province.Items[0].IsSelected;
                    }
                    _treeAll.Items.Add(province);
                }
                // 线程安全问题-.NET 4.5进行处理
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    // ItemsSource is set through InvokeHelper on the main form so the assignment
                    // runs on the UI thread. The combo box gets exactly one item, the root.
                    RegionComboBox_Default.ItemsSource = new ObservableCollection<TreeViewItemEx>()
                    {
                        _treeAll
                    };
                });
                
            }
            catch (System.Exception e)
            {
                // Failures while building the tree are logged and not rethrown, so construction
                // still completes.
                BidShenmaClientLog.Controls.Print.Error("初始化区域列表出错", e);
            }
        }
        #endregion


        #region 方法
        /// <summary>
        /// 确定/取消勾选
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private int OnItemChecked(object o)
        {
            // Shared callback for all nodes. The sender arrives as object, and values that are not
            // TreeViewItemEx are ignored. The int return only satisfies CallBackHandler and is 0
            // on every path.
            var treeView = o as TreeViewItemEx;
            if (treeView == null)
                return 0;

            // Dispatcher.Invoke runs the update synchronously on the control's UI thread, so
            // parent states are recomputed before the callback returns.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                if (treeView.Items != null)
                    switch (treeView.ItemType)
                    {
                        // Root toggled: every province is given the root's value, whether true,
                        // false or null.
                        case TreeItemType.AllRegion:
                            // 省份选中/取消
                            foreach (var childview in treeView.Items)
                            {
                                childview.IsSelected = treeView.IsSelected;
                            }

                            break;
                        case TreeItemType.Province:
                            // 城市选中/取消
                            foreach (var childview in treeView.Items)
                            {
                                // Province toggled: each of its cities is set through SetSelected
                                // to the province's value.
                                childview.SetSelected(treeView.IsSelected);
                            }

                            // 选中父节点
                            if (treeView.ParentItem != null)
                            {
                                // While the root is pushing its own value down (IsSelecting),
                                // recomputing it from its provinces is skipped so the value being
                                // applied is not overwritten. The return here leaves only the
                                // dispatcher lambda.
                                if (treeView.ParentItem.IsSelecting)
                                {
                                    return;
                                }
                                // 省份是否有不确定
                                bool isHaveUncertain = false;
                                var selectedCount = 0;
                                // Tri-state rule for the root: any partial (null) province makes
                                // the root partial. Otherwise 0 checked gives false, all checked
                                // gives true, and anything in between gives null. For example,
                                // provinces true, false, true have no null and a count of 2 of 3,
                                // so the root becomes null.
                                for (var i = 0; i < treeView.ParentItem.Items.Count; i++)
                                {
                                    var item = treeView.ParentItem.Items[i];
                                    if (item.IsSelected == null)
                                    {
                                        isHaveUncertain = true;
                                        break;
                                    }

                                    if (item.IsSelected == true)
                                    {
                                        selectedCount = selectedCount + 1;
                                    }
                                }

                                if (isHaveUncertain)
                                {
                                    treeView.ParentItem.SetSelected(null);
                                }
                                else
                                {
                                    if (selectedCount == 0)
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
                            }

                            break;
                        // City toggled: first the province is recomputed, then the root.
                        case TreeItemType.City:
                            // 选中父节点
                            if (treeView.ParentItem != null)
                            {
                                // Same guard as in the province case: skip while the province is
                                // pushing its own value to its cities. The break leaves the
                                // switch.
                                if (treeView.ParentItem.IsSelecting)
                                {
                                    break;
                                }

                                // 统计选中个数
                                var selectedCount = 0;
                                // Only the count of true cities matters here. With 5 cities, 0
                                // checked gives false, 5 checked gives true, and 2 checked gives
                                // null (partial).
                                for (var i = 0; i < treeView.ParentItem.Items.Count; i++)
                                {
                                    if (treeView.ParentItem.Items[i].IsSelected == true)
                                    {
                                        selectedCount = selectedCount + 1;
                                    }
                                }

                                if (selectedCount > 0)
                                {
                                    if (selectedCount == treeView.ParentItem.Items.Count)
                                    {
                                        treeView.ParentItem.SetSelected(true);
                                    }
                                    else
                                    {
                                        treeView.ParentItem.SetSelected(null);
                                    }
                                }
                                else
                                {
                                    treeView.ParentItem.SetSelected(false);
                                }

                                // 区域是否有不确定
                                if (treeView.ParentItem.ParentItem != null)
                                {
                                    // 区域是否有不确定
                                    bool isHaveUncertain = false;
                                    var selectedCount1 = 0;
                                    // The root is then recomputed from all provinces using the
                                    // same tri-state rule as in the Province case, with the
                                    // province's newly set state already counted.
                                    for (var i = 0; i < treeView.ParentItem.ParentItem.Items.Count; i++)
                                    {
                                        var item = treeView.ParentItem.ParentItem.Items[i];
                                        if (item.IsSelected == null)
                                        {
                                            isHaveUncertain = true;
                                            break;
                                        }

                                        if (item.IsSelected == true)
                                        {
                                            selectedCount1 = selectedCount1 + 1;
                                        }
                                    }

                                    if (isHaveUncertain)
                                    {
                                        treeView.ParentItem.ParentItem.SetSelected(null);
                                    }
                                    else
                                    {
                                        if (selectedCount1 == 0)
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(false);
                                        }
                                        else if (selectedCount1 == treeView.ParentItem.ParentItem.Items.Count)
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(true);
                                        }
                                        else
                                        {
                                            treeView.ParentItem.ParentItem.SetSelected(null);
                                        }
                                    }
                                }
                            }

                            break;
                    }
            }));

            return 0;
        }
        #endregion

        #region 搜索区域
        /// <summary>
        /// 搜索框文本变化，筛选区域列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtSearch = sender as TextBox;
            if (txtSearch == null)
                return;
          
            // Blank or whitespace-only text turns search mode off. The trimmed text is what the
            // filter matches against.
            IsCityNames = string.IsNullOrEmpty(txtSearch.Text.Trim()) ? false : true;
            // 筛选列表
            OnFilterTreeview(txtSearch.Text.Trim());
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textSearch_Clicked(object sender, RoutedEventArgs e)
        {
            // OK button: commits the current checks as the confirmed selection.
            OkCheckedView();
        }

        /// <summary>
        /// 取消-关闭下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only closes the drop-down. The closed handler then restores the last
            // confirmed selection.
            RegionComboBox_Default.IsDropDownOpen = false;
        }

        /// <summary>
        /// 下拉框关闭时恢复已确认的勾选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegionComboBox_Default_DropDownClosed(object sender, System.EventArgs e)
        {
            // Runs on every close, whether by OK, Cancel or clicking away, so checks not confirmed
            // through OK are reverted to selectedRegionCodes.
            ReFresh();
        }

        #endregion

        #region 公共类
        /// <summary>
        /// 获取选中的城市名称+是否展示城市级别
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectedCityCodes(out string citynames)
        {
            // Walks the provinces under the single root item, so it requires InitRegionList to
            // have set ItemsSource. The names are returned comma-joined through citynames.
            citynames = string.Empty;
            List<int> selectedCityCodes = new List<int>();
            var itemSource = (TreeViewItemEx)RegionComboBox_Default.Items[0];
            foreach (TreeViewItemEx viewItem in itemSource.Items)
            {
                // Only explicitly unchecked provinces are skipped; partial (null) and checked
                // provinces are processed.
                if (viewItem.IsSelected == false)
                {
                    continue;
                }

                // A province that has cities adds its own code, whether fully or partly checked,
                // but not its name. While searching, it does so only if it matched the filter.
                if (viewItem.Items != null && viewItem.Items.Count > 0 && (!IsCityNames || cityNames.Contains(viewItem.Id)))
                    selectedCityCodes.Add((int)viewItem.Id);

                // A province without cities is reported as itself, adding both its code and its
                // name.
                if (viewItem.Items == null || viewItem.Items.Count <= 0)
                {
                    if (IsCityNames)
                    {
                        if (cityNames.Contains(viewItem.Id))
                        {
                            selectedCityCodes.Add((int)viewItem.Id);
                            citynames += viewItem.Header + ",";
                        }
                    }
                    else
                    {
                        selectedCityCodes.Add((int)viewItem.Id);
                        citynames += viewItem.Header + ",";
                    }
                }
                else
                { // 市级

                    // Checked cities add their code and name. For example, a partial province 10
                    // with city 1001 checked and 1002 unchecked yields codes [10, 1001] and only
                    // 1001's name.
                    if (IsCityNames)
                    {
                        if (cityNames.Contains(viewItem.Id))
                        {
                            foreach (TreeViewItemEx item in viewItem.Items)
                            {
                                if (item.IsSelected == true)
                                {
                                    selectedCityCodes.Add((int)item.Id);
                                    citynames += item.Header + ",";
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (TreeViewItemEx item in viewItem.Items)
                        {
                            if (item.IsSelected == true)
                            {
                                selectedCityCodes.Add((int)item.Id);
                                citynames += item.Header + ",";
                            }
                        }
                    }
                }
            }
            // Drops the trailing comma left after the last name; an empty string stays empty.
            citynames = citynames.Length > 0 ? citynames.Substring(0, citynames.Length - 1) : citynames;

            return selectedCityCodes;
        }
        /// <summary>
        /// Replaces the confirmed selection and re-applies it to the checks and the label through
        /// ReFresh. The tree itself is not rebuilt.
        /// </summary>
        public void Reload(List<int> regionCodes)
        {
            selectedRegionCodes = regionCodes;
            ReFresh();
        }

        /// <summary>
        /// 获取已选区域的显示文本
        /// </summary>
        /// <returns></returns>
        public string GetSelRegionText()
        {
            // Returns the label text last written by OkCheckedView.
            return ExComboBox.GetLabelText(RegionComboBox_Default);
        }
        #endregion

        #region 方法
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="selectedCodes"></param>
        /// <returns></returns>
        private MBidRegionItemViews GetRegionTreeList(List<int> selectedCodes)
        {
            // Entries with arealevel 0 become provinces, and each province's cities come from
            // GetCityRegions. selectedCodes only sets the views' IsSelected flags, and a listed
            // city also marks its province.
            MBidRegionItemViews result = new MBidRegionItemViews();

            foreach (var c in RegionManagerSHC.AllRegionList)
            {
                int areacode = c.areacode.ToInt();
                string areaname = c.areaname;
                // Area code 0 is skipped, matching the Id used by the nationwide root node.
                if (c.areacode == 0)
                {
                    continue;
                }

                // 省份级别
                if (c.arealevel == 0)
                {
                    MBidRegionItemView province = new MBidRegionItemView();
                    province.RegionCode = areacode;
                    province.RegionText = areaname;
                    if (selectedCodes.Contains(areacode))
                        province.IsSelected = true;

                    // 查找本省下所有市的区域代码
                    var regionCities = RegionManagerSHC.GetCityRegions(areacode);
                    if (regionCities != null && regionCities.Count > 0)
                    {
                        foreach (var item in regionCities)
                        {
                            MBidRegionItemView city = new MBidRegionItemView();
                            city.ParentItem = province;
                            city.RegionCode = item.areacode.ToInt();
                            city.RegionText = item.areaname;
                            if (selectedCodes.Contains(city.RegionCode))
                            {
                                city.IsSelected = true;
                                province.IsSelected = true;
                            }

                            // Citys is created lazily, so a province without cities keeps it null;
                            // InitRegionList checks for that.
                            if (province.Citys == null)
                                province.Citys = new ObservableCollection<MBidRegionItemView>();
                            province.Citys.Add(city);
                        }
                    }

                    result.Provinces.Add(province);
                }
            }

            return result;
        }

        /// <summary>
        /// 确认-带按钮
        /// </summary>
        private void OkCheckedView()
        {
            string name;
            // The reported codes become the new confirmed selection, and the joined names become
            // both label and tooltip, before the drop-down closes.
            selectedRegionCodes = GetSelectedCityCodes(out name);
            ExComboBox.SetLabelText(RegionComboBox_Default, name);
            RegionComboBox_Default.ToolTip = name;
            RegionComboBox_Default.IsDropDownOpen = false;
        }
        /// <summary>
        /// 取消-打开时时否需要加载数据
        /// </summary>
        private void ReFresh()
        {
            // Resets each province and city check from selectedRegionCodes, then confirms through
            // OkCheckedView so the label and tooltip match the restored state.
            var view = (TreeViewItemEx)RegionComboBox_Default.Items[0];
            foreach (TreeViewItemEx item in view.Items)
            {
                item.IsSelected = selectedRegionCodes.Contains((int)item.Id) ? true : false;
                foreach (TreeViewItemEx itemChild in item.Items)
                {
                    itemChild.SetSelected(selectedRegionCodes.Contains((int)itemChild.Id) ? true : false);
                }
                // Re-assigning the last city's value to itself, like the first-city assignment in
                // InitRegionList, only matters through side effects of the IsSelected setter.
                if (item.Items.Count > 0)
                    item.Items[item.Items.Count - 1].IsSelected = item.Items[item.Items.Count - 1].IsSelected;
            }

            OkCheckedView();
        }

        /// <summary>
        /// 搜索框，根据搜索框的值，对城市列表的进行筛选
        /// </summary>
        private void OnFilterTreeview(string txt)
        {
            try
            {
                // Nothing to filter until the root item exists.
                if (RegionComboBox_Default.Items.Count <= 0)
                    return;
                // Both lists are refilled by the filter lambda as the view evaluates each
                // province, not at the moment Filter is assigned.
                cityNames.Clear();
                districtNames.Clear();
                var root = (TreeViewItemEx)RegionComboBox_Default.Items[0];
                // The filter is applied to the default collection view of the root's children, so
                // it acts at province level only.
                var itemsSourceView = System.Windows.Data.CollectionViewSource.GetDefaultView(root.Items);
                if (itemsSourceView == null)
                    return;
                string value = txt;
                if (string.IsNullOrEmpty(value))
                {
                    // Empty text shows every province.
                    itemsSourceView.Filter = (item) =>
                    {
                        var obj = item as TreeViewItemEx;
                        if (obj != null && obj.ItemType == TreeItemType.Group)
                        {
                            cityNames.Add(obj.Id);
                            foreach (TreeViewItemEx child in obj.Items)
                                districtNames.Add(child.Id);
                        }
                        return true;
                    };
                }
                else
                {
                    itemsSourceView.Filter = (item) =>
                    {
                        var obj = item as TreeViewItemEx;
                        // First test: the header contains the lowercased search text.
                        bool equalResult = obj != null
                                              && !string.IsNullOrEmpty(obj.Header.ToLower())
                                              && obj.Header.Contains(value.ToLower());
                        if (!equalResult)
                        {
                            // Pinyin fallback for input without Chinese characters: the
                            // upper-cased text must be a prefix of HeaderPinyin, compared
                            // character by character. For example, "bj" becomes "BJ" and matches a
                            // HeaderPinyin starting with "BJ". Text longer than HeaderPinyin is
                            // rejected.
                            if (value.Length > obj.HeaderPinyin.Length)
                                return false;
                            //包含汉字
                            if (!Pro.Common.MyTools.IsExistChinese(value))
                            {
                                value = value.ToUpper();
                                char[] headers = value.ToArray();
                                int index = 0;
                                foreach (var strHeader in headers)
                                {
                                    if (obj.HeaderPinyin[index] != strHeader)
                                    {
                                        return false;
                                    }
                                    index++;
                                }
                                equalResult = true;
                            }
                        }
                        if (equalResult)
                        {
                            // Matching provinces record their own id and their cities' ids, which
                            // GetSelectedCityCodes reads while searching.
                            if (obj.ItemType == TreeItemType.Province)
                            {
                                cityNames.Add(obj.Id);
                                if (obj.Items != null)
                                {
                                    foreach (var child in obj.Items)
                                        districtNames.Add(child.Id);
                                }
                            }
                        }
                        return equalResult;
                    };
                }
            }
            catch (System.Exception e)
            {
                // Errors while setting the filter are logged and not rethrown.
                BidShenmaClientLog.Controls.Print.Error("搜索框，根据搜索框的值，对城市列表的进行筛选", e);
            }
        }
        #endregion
    }
}
