/*
 * Edits keyword tags for the given key: it loads every tab into a grid and lets the user check,
 * rename, add and delete tabs, and on save it persists those edits and assigns the checked tab set
 * to the currently selected keywords. The constructor binds the grid and wires the buttons, then
 * queues a thread-pool pass that pre-checks the tabs the selected keywords already share. Renames
 * collect in mChangedTabs, over-length names in mOutLengthList, new tabs in mTabsBackup_Del with
 * negative temporary IDs, and removed stored tabs in mTabsBackup_New. SaveCallback writes
 * deletions and inserts first, then resolves a tab-relation ID for the sorted checked IDs and
 * starts the keyword rules update.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.DBFactory.Model.Config;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// KeywordTagConfig.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordTagConfig
    {
        /// <summary>
        /// Key passed to every BTabs, BTabRelation and rules call, so all reads and writes target
        /// the same data set.
        /// </summary>
        DBKey mkey;
        /// <summary>
        /// 已经修改了名称的标签
        /// </summary>
        public List<MTabs> mChangedTabs;

        /// <summary>
        /// IDs of tabs whose edited name exceeds the byte limit; while it holds any entry, Save
        /// shows a message and keeps the window open.
        /// </summary>
        List<long> mOutLengthList;
        ObservableCollection<MTabs> mMTabs;
        /// <summary>
        /// Set when a name textbox gains focus so the next row mouse-down does not toggle that
        /// row's check; rowClick clears it.
        /// </summary>
        bool isRowChanged;
        /// <summary>
        /// Mirrors the select-all box: true means all tabs are checked, false none, null a mix.
        /// </summary>
        bool? isCheckedAll;

        /// <summary>
        /// 列表的标签备份【添加、删除】
        /// </summary>
        List<MTabs> mTabsBackup_Del;
        /// <summary>
        /// Stored tabs removed in this dialog; SaveTabNamesOrDel deletes those with non-negative
        /// IDs, and IsExistsColor_New checks colours against it.
        /// </summary>
        List<MTabs> mTabsBackup_New;
        /// <summary>
        /// Next temporary ID for an unsaved tab, counting down from -1; a negative ID is what marks
        /// a tab for insertion on save.
        /// </summary>
        long nextTabFlag = -1;


        public KeywordTagConfig(DBKey aKey)
        {
            mChangedTabs = new List<MTabs>();
            mOutLengthList = new List<long>();
            mMTabs = new ObservableCollection<MTabs>();
            isRowChanged = false;
            mTabsBackup_Del=new List<MTabs>();
            mTabsBackup_New = new List<MTabs>();
            // LoadData touches named controls, so it has to run after InitializeComponent and
            // after mkey is set.
            InitializeComponent();

            mkey = aKey;

            LoadData();
        }

        void LoadData()
        {
            // When the OptionalOption flag is missing or false, the full tip is hidden and the
            // compact label shown, with the header pushed down 30 units.
            if (!MWindowHeadTip.CurrendWindowHeadTip.WindowHeadTipDic.ContainsKey(WindowHeadTipType.OptionalOption)
                || !MWindowHeadTip.CurrendWindowHeadTip.WindowHeadTipDic[WindowHeadTipType.OptionalOption])
            {
                Border_Tip.Visibility=Visibility.Collapsed;
                Label_Min_Tip.Visibility=Visibility.Visible;
                DockPanel_Head.Margin=new Thickness(0,30,0,0);
            }

            mMTabs = BTabs.GetAllTabOCollection(mkey);
            DataGrid_Tabs.ItemsSource = mMTabs;

            Button_Cancel.Click += (a, b) => { Button_Cancel_Click(); };
            Button_Save.Click += (a, b) => { Button_Save_Click(); };
            Button_I_Know.Click += (a, b)=>{ Button_I_Know_Click(); };
            // The final true (handledEventsToo) delivers row mouse-downs even after grid cells
            // have already marked them handled.
            DataGrid_Tabs.AddHandler(DataGridRow.MouseDownEvent, new RoutedEventHandler(rowClick), true);

            DelBtn_Init();
            // Runs in the background, so the grid is shown before the existing tabs are
            // pre-checked.
            Btn_AddTab_Init();
        }

        private void Button_I_Know_Click()
        {
            // Stores the dismissal so later windows open with the compact label instead of the
            // full tip.
            BidKeywordHelper.SetWindowHeadTip(WindowHeadTipType.OptionalOption, false);
            Border_Tip.Visibility = Visibility.Collapsed;
            Label_Min_Tip.Visibility = Visibility.Visible;
            DockPanel_Head.Margin = new Thickness(0,30,0,0);
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckboBox_All_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A click cycles the state: all or mixed clears every tab, none checks every tab;
            // e.Handled stops the box's own toggle so it only shows the state set here.
            if (isCheckedAll == true || isCheckedAll == null)
            {
                foreach (MTabs item in mMTabs) item.IsChecked = false;
                CheckboBox_All.IsChecked = isCheckedAll = false;
            }
            else if (isCheckedAll == false)
            {
                foreach (MTabs item in mMTabs) item.IsChecked = true;
                CheckboBox_All.IsChecked = isCheckedAll = true;
            }
            e.Handled = true;
        }

        private void rowClick(object sender, RoutedEventArgs e)
        {
            // The mouse-down that follows focusing a name textbox is swallowed once so editing a
            // name does not flip the check.
            if (isRowChanged)
            {
                isRowChanged = false;
                return;
            }
            
            var item = DataGrid_Tabs.SelectedItem as MTabs;
            if (item == null) return;
            // Toggles the selected tab, then recomputes the select-all state from all rows.
            if (item.IsChecked == false) item.IsChecked = true;
            else item.IsChecked = false;

            SetSiringEditComboBoxTabFilterContent();
        }

        /// <summary>
        /// 源码点击保存按钮
        /// </summary>
        private void Button_Save_Click()
        {
            try
            {
                // Any over-length name blocks saving entirely, including the add, delete and check
                // changes.
                if (mOutLengthList != null && mOutLengthList.Count > 0)
                {
                    MessageDialog.Show("标签名称超出长度，请修改后重新保存");
                    return;
                }

                // Renames go through StartEditTabs with SaveCallback as its callback; without
                // renames SaveCallback runs directly. Close is called right after either path.
                if (mChangedTabs != null && mChangedTabs.Count > 0) AccountSyncService.KeywordTabsTasks.StartEditTabs(mkey, mChangedTabs, SaveCallback);
                else SaveCallback();
                Close();
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and the window still closes.
                BidShenmaLog.BidShenma.Print.Error("标签名过长", ex);
                Close();
            }
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private void Button_Cancel_Click()
        {
            try
            {
                // Only the pending rename list is cleared; SaveCallback is never reached, so
                // additions, deletions and checks are not written.
                mChangedTabs.Clear();
                Close();
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("准备退出修改标签页面，清空修改列表失败。", ex);
            }
        }
        
        /// <summary>
        /// 点击标签名称textbox的焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tab_textbox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    // The textbox Tag carries the tab ID used to find its grid item.
                    var _tabID = MyConvert.ToLong(textBox.Tag);
                    var _oldTab = SetMainManager.FindInObservableCollection(mMTabs, (mtab) => mtab.TabID == _tabID) as MTabs;

                    // Nothing happens when the text equals the current name.
                    if (_oldTab != null && !textBox.Text.Equals(_oldTab.TabName))
                    {
                        // The trimmed name is measured in bytes of Encoding.Default; for example
                        // 20 ASCII letters are 20 bytes and pass, while 21 are rejected.
                        if (Encoding.Default.GetByteCount(textBox.Text.Trim()) > 20)
                        {
                            // The ID is recorded once and the tab's name in the grid is left
                            // unchanged.
                            if (!mOutLengthList.Contains(_tabID)) mOutLengthList.Add(_tabID);
                        }
                        else
                        {
                            // An already queued tab just takes the new name; otherwise the grid
                            // item is renamed in place and queued, so mChangedTabs holds each tab
                            // at most once.
                            var mtab = mChangedTabs.Find((x) => x.TabID == _oldTab.TabID);
                            if (mtab != null) mtab.TabName = textBox.Text;
                            else
                            {
                                _oldTab.TabName = textBox.Text;
                                mChangedTabs.Add(_oldTab);
                            }

                            // A valid name clears any earlier over-length mark for the same tab.
                            if (mOutLengthList.Contains(_tabID))
                            {
                                mOutLengthList.Remove(_tabID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("获取标签名称失败", ex);
            }

        }
        
        private void tab_name_textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            isRowChanged = true;
        }
        #region 标签名称变更逻辑
        private void Btn_AddTab_Click(object sender, RoutedEventArgs e)
        {
            // Both colour checks are passed in so the new tab's colour can be tested against
            // pending added and removed tabs.
            var newTab = BTabs.GetNewTabs(mkey, IsExistsColor, IsExistsColor_New);
            if (newTab == null)
            {
                Lable_ErrorTs.Content = "新增标签页失败，请联系客服。";
                BidShenmaClientLog.Client.Print.Error("新增标签页失败");
                return;
            }
            NewBtn_Click(newTab);
        }

        private void Btn_DelTab_Click(object sender, RoutedEventArgs e)
        {
            Button Btn_Del = sender as Button;
            if (Btn_Del == null) return;
            // The delete button's Tag carries the row's MTabs item.
            var tab = Btn_Del.Tag as MTabs;
            if(tab != null) DelBtn_Click(tab);
        }

        private void DataGridRow_MouseEnter(object sender,System.Windows.Input.MouseEventArgs e)
        {
            DataGridRow dataGridRow = sender as DataGridRow;
            // The row Tag holds the tab ID, unboxed directly as long.
            var tabid = (long)(dataGridRow.Tag);
            var _tab = SetMainManager.FindInObservableCollection(mMTabs, tab => tab.TabID == tabid) as MTabs;
            // Tab ID 0 never shows a delete button.
            if (_tab == null || _tab.TabID == 0) return;
            _tab.DelVisiable = Visibility.Visible;
        }
        private void DataGridRow_MouseLeave(object sender,System.Windows.Input.MouseEventArgs e)
        {
            DataGridRow dataGridRow = sender as DataGridRow;
            var tabid = (long)(dataGridRow.Tag);
            var _tab = SetMainManager.FindInObservableCollection(mMTabs, tab => tab.TabID == tabid) as MTabs;
            if (_tab == null || _tab.TabID == 0) return;
            _tab.DelVisiable = Visibility.Collapsed;
        }
        #endregion

        #region 修改列表标签功能实现
        /// <summary>
        /// 判断是否颜色重复
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        bool IsExistsColor(string color)
        {
            if (mTabsBackup_Del == null) return false;
            // True when any tab in mTabsBackup_Del already uses the colour.
            var result = mTabsBackup_Del.Find(tab => color == tab.TabColor);
            if (result == null) return false;
            return true;
        }
        bool IsExistsColor_New(string color)
        {
            if (mTabsBackup_New == null) return false;
            // True when any tab in mTabsBackup_New already uses the colour.
            var result = mTabsBackup_New.Find(tab => color == tab.TabColor);
            if (result == null) return false;
            return true;
        }
        void NewBtn_Click(MTabs _tab)
        {
            if (mTabsBackup_Del == null) mTabsBackup_Del = new List<MTabs>();
            // Each new tab takes the next negative ID, e.g. the first gets -1 and the second -2.
            _tab.TabID = nextTabFlag;
            nextTabFlag--;
            // New tabs appear at the top of the grid and are queued for insertion on save.
            mMTabs.Insert(0, _tab);
            mTabsBackup_Del.Add(_tab);
        }
        void DelBtn_Click(MTabs _tab)
        {
            if (mTabsBackup_New == null) mTabsBackup_New = new List<MTabs>();
            // The tab is dropped from the grid and from the over-length and rename lists so no
            // pending edit outlives it.
            mMTabs.Remove(_tab);
            mOutLengthList.Remove(_tab.TabID);
            mChangedTabs.RemoveAll(x => x.TabID == _tab.TabID);
            // A tab added in this session simply leaves the insert list and is never written; any
            // other tab, unless its ID is -1, is queued for deletion.
            if (mTabsBackup_Del.Contains(_tab)) mTabsBackup_Del.Remove(_tab);
            else if (_tab.TabID != -1) mTabsBackup_New.Add(_tab);
        }
        /// <summary>
        /// 修改标签页后刷新UI控件内容
        /// </summary>
        void SetSiringEditComboBoxTabFilterContent()
        {
            // Runs on the main form's thread, as InitCallback calls this from a thread-pool
            // thread.
            Pro.BidShenma.Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, SetSiringEditComboBoxTabFilterContent_Main, "", 0);
        }

        /// <summary>
        /// 后台勾选所选关键词已有的标签
        /// </summary>
        void Btn_AddTab_Init()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(InitCallback));
        }
        #endregion

        #region 保存所选行标签索引到对应关系
        /// <summary>
        /// Returns true only when at least one keyword is selected and all selected keywords share
        /// the same TabsIndex; the out list then holds that relation's tab IDs, otherwise it stays
        /// null.
        /// </summary>
        bool GetSelectTabIndexAndTabIndexList(out List<long> BidwordIDList)
        {
            BidwordIDList = null;
            if (BBidKeyword.SelectIndexDic != null && BBidKeyword.SelectIndexDic.Count > 0)
            {
                BidKeywordDataGridDicData tabindex = null;
                foreach (var item in BBidKeyword.SelectIndexDic)
                {
                    // The first valid entry seeds tabindex through ref; any null or differing
                    // entry ends the scan with false.
                    if (IsSameTabIndex(ref tabindex, BBidKeyword.BindingDataIndex.GetDicData(item.Key)))
                    {
                        continue;
                    }
                    return false;
                }

                // All entries matched, so the first selected keyword's TabsIndex stands for the
                // whole selection.
                var checkIndex = BBidKeyword.BindingDataIndex.GetDicData(BBidKeyword.SelectIndexDic.Keys.First());
                if (checkIndex == null) return false;
                BidwordIDList = BTabRelation.GetTabIdsByTabRelation(mkey, checkIndex.TabsIndex);

                return true;
            }

            return false;
        }
        bool IsSameTabIndex(ref BidKeywordDataGridDicData tabindex, BidKeywordDataGridDicData _tabindex)
        {
            try
            {
                // Missing row data counts as a mismatch, so a selection containing it pre-checks
                // nothing.
                if (_tabindex == null) return false;
                if (tabindex == null)
                {
                    tabindex = _tabindex;
                    return true;
                }
                else return tabindex.TabsIndex == _tabindex.TabsIndex;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 获取关系ID
        /// </summary>
        /// <param name="tabs"></param>
        /// <returns></returns>
        public long GetRelationID(List<long> tabs)
        {
            // Reuses an existing relation for this exact tab list or creates one; returns -1 when
            // creation fails after showing and logging the error.
            MTabRelation TabRelation = BTabRelation.GetTabRelationByTabs(mkey, tabs);
            if (TabRelation != null && TabRelation.TabRelationID != -1)
            {
                return TabRelation.TabRelationID;
            }
            else
            {
                if (BTabRelation.CreateNewTabRelation(mkey, tabs, out TabRelation))
                {
                    return TabRelation.TabRelationID;
                }
                else
                {
                    Pro.BidShenma.Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () => { MessageDialog.Show("修改失败，已创建的标签页数量过多。"); }, "", 0);
                    Lable_ErrorTs.Content = "修改失败，已创建的标签页数量过多。";
                    Lable_ErrorTs.Visibility = Visibility.Visible;
                    BidShenmaClientLog.Client.Print.Error("修改失败，已创建的标签页数量过多。");
                    return -1;
                }
            }
        }

        #endregion
        /// <summary>
        /// 保存回调
        /// </summary>
        void SaveCallback()
        {
            // Inserts and deletions run first so new tabs carry their stored IDs before the
            // checked IDs are collected below.
            SaveTabNamesOrDel();
            List<long> checkedBidwordIDList = new List<long>();
            foreach (var item in BBidKeyword.SelectIndexDic.Keys)
            {
                checkedBidwordIDList.Add(item);
            }

            // With no keywords selected, only the tab edits are saved and the binding data
            // refreshed.
            if (checkedBidwordIDList.Count > 0)
            {
                List<long> tabs = new List<long>();
                foreach (var item in mMTabs)
                {
                    if (item.IsChecked)
                        tabs.Add(item.TabID);
                }
                // An empty selection becomes the single ID 0, meaning no tabs.
                if (tabs.Count <= 0) tabs.Add(0);
                // Ascending order makes the same set give the same list whatever the grid order,
                // e.g. checked {5, 2, 9} becomes [2, 5, 9].
                tabs.Sort((x, y) =>
                {
                    if (x > y)
                        return 1;
                    else if (x == y)
                        return 0;
                    else
                        return -1;
                });
                var TabRelationID = GetRelationID(tabs);
                // Current rules for the selected keywords are read before the -1 check, even when
                // the update then stops.
                var rulesModify = BBidKeywordRules.GetTabsList(mkey, checkedBidwordIDList);
                if (TabRelationID == -1) return;

                // The count argument is 0 for the [0] no-tab list, otherwise the number of checked
                // tabs, e.g. [2, 5, 9] passes 3.
                AccountSyncService.KeywordTabsTasks.StartUpdateKeywordRules(mkey, checkedBidwordIDList, TabRelationID, (tabs.Count==1 && tabs[0]==0) ? 0 : tabs.Count, rulesModify, SetMainManager.ArrangementRelation);
            }
            else BBidKeyword.BindingDataUpdate(mkey);
        }

        void SaveTabNamesOrDel()
        {
            if (mTabsBackup_New != null)
            {
                foreach (var item in mTabsBackup_New)
                {
                    // Negative IDs were never stored, so there is nothing to delete.
                    if (item.TabID < 0) continue;
                    BTabs.DelTab(mkey, item.TabID);
                }
            }
            if (mTabsBackup_Del != null)
            {
                long tabid;
                foreach (var item in mTabsBackup_Del)
                {
                    if (item.TabID < 0)
                    {
                        // The stored ID is written back to the grid item, replacing its temporary
                        // negative ID.
                        BTabs.InsertNewTabs(mkey, item, out tabid);
                        item.TabID = tabid;
                    }
                }
            }
        }

        void DelBtn_Init()
        {
            var _windowhead = BidKeywordHelper.GetWindowHeadTip();
            // The full tip is shown only when the OptionalOption flag exists and is true;
            // otherwise the compact label and shifted header are used.
            if(_windowhead.WindowHeadTipDic.TryGetValue(WindowHeadTipType.OptionalOption,out bool value)&&value)Border_Tip.Visibility= Visibility.Visible;
            else
            {
                Label_Min_Tip.Visibility = Visibility.Visible;
                DockPanel_Head.Margin = new Thickness(0, 30, 0, 0);
            }
        }
        void InitCallback(object a)
        {
            try
            {
                List<long> mtabs = null;
                // A mixed or empty selection leaves all tabs unchecked.
                if (!GetSelectTabIndexAndTabIndexList(out mtabs)) return;

                // Checks change bound items, so they are set on the main form's thread.
                Pro.BidShenma.Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    foreach (var item in mMTabs)
                    {
                        if (mtabs.Contains(item.TabID))
                            item.IsChecked = true;
                    }
                }, "", 0);
                SetSiringEditComboBoxTabFilterContent();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("检查已标记标签异常：" + ex.Message);
            }
        }


        void SetSiringEditComboBoxTabFilterContent_Main()
        {
            // An empty grid unchecks the box but leaves isCheckedAll as it was.
            if (mMTabs.Count == 0)
            {
                CheckboBox_All.IsChecked = false;
                return;
            }
            var selectedCount = 0;
            foreach (var item in mMTabs)
                if (item.IsChecked)
                    selectedCount++;
            // Counts checked tabs: none sets false, all sets true, and any other count sets null,
            // the indeterminate state.
            if (selectedCount == 0)
            {
                CheckboBox_All.IsChecked = isCheckedAll = false;
            }
            else if (selectedCount == mMTabs.Count)
            {
                CheckboBox_All.IsChecked = isCheckedAll = true;
            }
            else
            {
                CheckboBox_All.IsChecked = isCheckedAll = null;
            }
        }
    }
}
