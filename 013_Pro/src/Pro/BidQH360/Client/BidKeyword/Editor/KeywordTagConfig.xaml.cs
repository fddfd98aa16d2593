/*
 * Shows the tabs stored under a database key in an editable grid and lets the user rename, add,
 * delete and check them, then saves the changes for the currently selected keywords. The
 * constructor loads the tabs and starts a background task that pre-checks the tabs the selected
 * keywords already share. Edits build up in three lists (renamed, added, deleted) and leave the
 * database untouched until Save. Save runs the rename step through TabTaskRunner and passes
 * SaveTabEdit as its callback, which then sends the adds, deletes, updates, selected keyword IDs
 * and checked tabs as one tag edit.
 */
using BidKeywordTabs;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TabType = Pro.BidQH360.Enum.QH360Enum.TabType;
using TextBox = System.Windows.Controls.TextBox;
using Button = System.Windows.Controls.Button;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 页签编辑弹窗
    /// </summary>
    public partial class KeywordTagConfig : PopupWindow
    {

        /// <summary>
        /// Database key passed to every BTabs, BTabRelation and TabTaskRunner call made here.
        /// </summary>
        DBKey _DBKey;
        /// <summary>
        /// Tabs whose name was accepted in Tag_Text_LostFocus; sent as the update list and cleared
        /// on Cancel.
        /// </summary>
        public List<MTabs> mChangedTabs = new List<MTabs> { };
        /// <summary>
        /// IDs of tabs whose most recent edit was rejected for exceeding 20 bytes; an accepted edit
        /// removes the ID again.
        /// </summary>
        List<long> sdcc = new List<long>();
        ObservableCollection<MTabs> m_TagMContextList = new ObservableCollection<MTabs> { };
        MTabs tabcurrent = new MTabs();
        /// <summary>
        /// Set when a tab name text box gets focus, so the grid's next mouse-down is consumed
        /// without toggling the row's check.
        /// </summary>
        bool IsAllivedcontact = false;
        #region all check box 

        /// <summary>
        /// Tracks the three-state select-all box: true when all rows are checked, false when none
        /// are, null when only some are.
        /// </summary>
        private bool? IsAllCheckBox = false;

        #region  VM props


        List<MTabs> m_AddTabList = new List<MTabs>();
        List<MTabs> m_DeleteTabList = new List<MTabs>();
        /// <summary>
        /// Temporary ID for the next added tab; counts down from -1 so each unsaved tab gets a
        /// distinct negative ID.
        /// </summary>
        long mtabid = -1;

        #endregion

        public KeywordTagConfig(DBKey aKey)
        {
            InitializeComponent();
            _DBKey = aKey;
            // The event wiring also loads the grid and starts the background pre-check, so it must
            // run after InitializeComponent and after _DBKey is set.
            AddControlEvent();
        }

        #region proc
        /// <summary>
        /// 订阅控件事件
        /// </summary>
        void AddControlEvent()
        {

            Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);

            Button_Save.Click += new RoutedEventHandler(Button_Save_Click);

            // Registered with handledEventsToo set to true, so a click toggles the selected row
            // even when a child control already handled the mouse-down.
            DataGrid_Tabs.AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler((a, b) =>
            {
                if (IsAllivedcontact)
                {
                    IsAllivedcontact = false;

                    return;
                }
                MTabs item = DataGrid_Tabs.SelectedItem as MTabs;
                if (item == null)
                {
                    return;
                }
                if (!item.IsChecked)
                    item.IsChecked = true;
                else
                    item.IsChecked = false;
                // Refreshes the select-all box after each toggle; it is marshalled to the main
                // form's thread.
                TabsCheckedNumRecordFromRelation();
            }), true);

            #region 获取页签数据

            m_TagMContextList = BTabs.GetAllTabOCollection(_DBKey);

            DataGrid_Tabs.ItemsSource = m_TagMContextList;

            #endregion

            // Started after ItemsSource is set, because the background task walks
            // m_TagMContextList to pre-check rows.
            RecordRelationID();




        }


        private void Button_Save_Click(object a, RoutedEventArgs b)
        {
            try
            {
                // Validation runs before anything is saved; on the first name over 32 characters a
                // dialog is shown and the window stays open.
                if (!CheckTabNameLength(mChangedTabs))
                    return;
                if (!CheckTabNameLength(m_AddTabList))
                    return;

                // Only the renamed tabs go to RunEditTabs; adds, deletes and checked tabs are sent
                // later by the SaveTabEdit callback.
                TabTaskRunner.RunEditTabs(_DBKey, mChangedTabs, new Action(SaveTabEdit));

                this.Close();

            }
            catch (Exception Ex)
            {
                BidQH360Log.BidQH360.Print.Error("-保存页签出错->btnOkSave_Click", Ex);

                this.Close();

            }

        }

        private void Button_Cancel_Click(object a, RoutedEventArgs b)
        {
            try
            {
                // Clearing the public list keeps a caller that reads mChangedTabs after the window
                // closes from seeing discarded renames.
                mChangedTabs.Clear();
                this.Close();
            }
            catch (Exception Ex)
            {
                BidQH360Log.BidQH360.Print.Error("-取消关闭tag配置界面出错", Ex);
            }
        }
        private void Tag_Text_LostFocus(object a, RoutedEventArgs b)
        {
            try
            {
                TextBox current = a as TextBox;
                if (current != null)
                {
                    // The text box's Tag holds the tab ID, which is used to find the bound tab.
                    long tabId = Pro.Common.MyConvert.ToLong(current.Tag);
                    MTabs mTabItemCode = m_TagMContextList.FindInObservableCollection(mtab => mtab.TabID == tabId) as MTabs;
                    var text = current.Text;
                    if (mTabItemCode != null && !text.Equals(mTabItemCode.TabName))
                    {
                        // The limit is measured in bytes of the trimmed text under
                        // Encoding.Default, not in characters; e.g. 21 ASCII letters give 21 bytes
                        // and the edit is not applied to the tab.
                        if (Encoding.Default.GetByteCount(text.Trim()) > 20)
                        {
                            if (!sdcc.Contains(tabId))
                                sdcc.Add(tabId);
                        }
                        else
                        {
                            // A tab renamed twice stays in mChangedTabs once; only its name is
                            // updated.
                            var msd = mChangedTabs.Find(mtab => mtab.TabID == mTabItemCode.TabID);
                            if (msd != null)
                            {
                                msd.TabName = text;
                            }
                            else
                            {
                                mTabItemCode.TabName = current.Text;
                                mChangedTabs.Add(mTabItemCode);
                            }
                            if (sdcc.Contains(tabId))
                            {
                                sdcc.Remove(tabId);
                            }
                        }

                    }

                }
            }
            catch (Exception Ex)
            {
                BidQH360Log.BidQH360.Print.Error("-tag控件失去焦点出错", Ex);
            }
        }

        private void Tag_Text_GotFocus(object sender, RoutedEventArgs e)
        {
            IsAllivedcontact = true;
        }

        private void Button_AddTab_Click(object sender, RoutedEventArgs e)
        {
            // The -1 TabID set here is overwritten by InsertTab with the next value from mtabid.
            var mTabs = new MTabs()
            {
                TabID = -1,
                TabName = string.Empty,
                IDType = TabType.Normal,
                TabColor = "#b2bec0",
            };
            InsertTab(mTabs);
        }

        private void RemoveContext(object sender, RoutedEventArgs e)
        {
            Button current = sender as Button;
            if (current == null)
                return;
            // The delete button's Tag carries the bound tab object itself.
            MTabs mTabs = current.Tag as MTabs;
            if (mTabs != null)
                DeleteTab(mTabs);
        }

        private void DataGridRow_MouseEnter(object sender, MouseEventArgs e)
        {
            DataGridRow current = sender as DataGridRow;
            // Row Tag holds the tab ID; rows whose tab has ID 0 never show the delete button.
            var tabid = (long)current.Tag;
            MTabs mTabs = m_TagMContextList.FindInObservableCollection(tab => tab.TabID == tabid) as MTabs;
            if (mTabs == null || mTabs.TabID == 0)
            {
                return;
            }

            mTabs.DelVisiable = System.Windows.Visibility.Visible;
        }

        private void DataGridRow_MouseLeave(object sender, MouseEventArgs e)
        {
            DataGridRow current = sender as DataGridRow;
            var tabid = (long)current.Tag;
            MTabs mTabs = m_TagMContextList.FindInObservableCollection(tab => tab.TabID == tabid) as MTabs;
            if (mTabs == null || mTabs.TabID == 0)
            {
                return;
            }

            mTabs.DelVisiable = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Clicking when all or some rows are checked unchecks every row; clicking when none are
        /// checked checks every row. The box state is set here directly, not through
        /// TabsCheckedNumRecord.
        /// </summary>
        private void CheckboBox_All_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsAllCheckBox == true || IsAllCheckBox == null)
            {
                foreach (MTabs item in m_TagMContextList)
                {
                    item.IsChecked = false;
                }
                CheckboBox_All.IsChecked = (IsAllCheckBox = false);
            }
            else if (IsAllCheckBox == false)
            {
                foreach (MTabs item in m_TagMContextList)
                {
                    item.IsChecked = true;
                }
                CheckboBox_All.IsChecked = (IsAllCheckBox = true);
            }
            // Marks the mouse-down handled so it does not route further past this handler.
            e.Handled = true;
        }
        #endregion

        bool CheckTabNameLength(List<MTabs> mTabsChanged)
        {
            foreach (var item in mTabsChanged)
            {
                if (item.TabName.Length < 0 || item.TabName.Length > 32)
                {
                    Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("标签名长度不符合规范，不能少于0或者多于32");

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: the first tab added gets ID -1, the second -2; each new tab goes to the top of
        /// the grid and into m_AddTabList.
        /// </summary>
        void InsertTab(MTabs mTab)
        {

            if (m_AddTabList == null)
                m_AddTabList = new List<MTabs>();

            mTab.TabID = mtabid;
            mtabid--;
            m_TagMContextList.Insert(0, mTab);

            m_AddTabList.Add(mTab);
        }

        void DeleteTab(MTabs mTab)
        {
            if (m_DeleteTabList == null)
                m_DeleteTabList = new List<MTabs>();

            m_TagMContextList.Remove(mTab);

            // A tab added in this session is just dropped from the add list, since nothing was
            // stored; other tabs are queued for deletion unless their ID is -1.
            if (m_AddTabList.Contains(mTab))
                m_AddTabList.Remove(mTab);
            else if (mTab.TabID != -1)
            {
                m_DeleteTabList.Add(mTab);
            }

        }

        void SaveTabEdit()
        {
            // Runs as the callback of RunEditTabs; the keyword IDs are the keys of the current
            // keyword selection and Selected is every tab still checked in the grid.
            TabTaskRunner.RunTagEdit(_DBKey, new MTagEdit()
            {
                WaitAdd = m_AddTabList,
                WaitDelete = m_DeleteTabList,
                WaitUpdate = mChangedTabs,
                KeywordIds = BBidKeyword.SelectIndexDic.Keys.Select(v => v).ToList(),
                Selected = m_TagMContextList.FindAll(a => a.IsChecked).ToList(),
            });
        }

        #region RecordRelationID

        void RecordRelationID()
        {
            // Reading the selection and tab relations runs on a thread-pool thread; each IsChecked
            // change is marshalled to the main form's thread.
            _ = ThreadPool.QueueUserWorkItem((s) =>
            {
                try
                {
                    List<long> tabswithkeywords;
                    if (!GetSelectedKeywordsTabs(out tabswithkeywords))
                        return;

                    foreach (var item in m_TagMContextList)
                    {
                        if (tabswithkeywords.Contains(item.TabID))
                            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(() =>
                            {
                                item.IsChecked = true;
                            }), "", 0);
                    }

                    // Called once after the loop so the select-all box reflects every pre-checked
                    // row.
                    TabsCheckedNumRecordFromRelation();
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.BidKeyword.Print.Error("-读取关键词页签出错->RecordRelationID" + ex.Message);
                }

            });

        }





        /// <summary>
        /// Succeeds only when at least one keyword is selected and all selected keywords have the
        /// same TabsIndex; then the tab IDs of that shared relation are returned. Example: two
        /// keywords with TabsIndex 5 and 5 yield the tabs of relation 5; with 5 and 7 it returns
        /// false and no row is pre-checked.
        /// </summary>
        bool GetSelectedKeywordsTabs(out List<long> SelectTabs)
        {
            SelectTabs = null;

            if (BBidKeyword.SelectIndexDic == null || BBidKeyword.SelectIndexDic.Count <= 0)      //无关键词显示和无关键词选择
                return false;

            BidKeywordDataGridDicData mKeyword = null;
            foreach (var item in BBidKeyword.SelectIndexDic)
            {
                // mKeyword is filled by the first keyword and compared against each later one.
                if (!KeywordsWithTabsSelectAreSame(ref mKeyword, BBidKeyword.BindingDataIndex.GetDicData(item.Key))) //判断选中的关键词其页签是否相同
                    return false;
            }
            var mDataDic = BBidKeyword.BindingDataIndex.GetDicData(BBidKeyword.SelectIndexDic.Keys.First());
            if (mDataDic == null)
                return false;

            SelectTabs = BTabRelation.GetTabIdsByTabRelation(_DBKey, mDataDic.TabsIndex);

            return true;
        }

        bool KeywordsWithTabsSelectAreSame(ref BidKeywordDataGridDicData mKeyword, BidKeywordDataGridDicData mTemp)
        {
            try
            {
                // Missing data for any selected keyword makes the comparison fail, which stops the
                // pre-check.
                if (mTemp == null)
                    return false;
                if (mKeyword == null)
                {
                    mKeyword = mTemp;
                    return true;
                }
                else
                {
                    if (mKeyword.TabsIndex != mTemp.TabsIndex)
                        return false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// Reuses an existing relation for this set of tab IDs when one exists with an ID other
        /// than -1, otherwise creates one. If creation fails, the error is shown in the window's
        /// label, logged, and -1 is returned.
        /// </summary>
        public long GetRelationID(List<long> tabs)
        {
            MTabRelation mTabRelation = BTabRelation.GetTabRelationByTabs(_DBKey, tabs);

            if (mTabRelation != null && mTabRelation.TabRelationID != -1)
            {
                return mTabRelation.TabRelationID;
            }

            if (BTabRelation.CreateNewTabRelation(_DBKey, tabs, out mTabRelation))
            {
                return mTabRelation.TabRelationID;
            }

            var errorstring = "新建关联失败，请联系客服";

            Lable_ErrorTs.Content = errorstring;
            Lable_ErrorTs.Visibility = Visibility.Visible;

            BidQH360ClientLog.Client.Print.Error(errorstring + "GetRelationID->GetTabRelationByTabs");

            return -1;
        }





        #endregion

        #region TabsCheckedNumRecord
        /// <summary>
        /// Wraps TabsCheckedNumRecord in a call on the main form's thread so it can be called from
        /// the background task.
        /// </summary>
        void TabsCheckedNumRecordFromRelation()
        {
            InvokeHelper.Invoke(SetMainManager.MainForm, new Action(TabsCheckedNumRecord), "", 0);
        }

        void TabsCheckedNumRecord()
        {
            // With an empty grid the box is unchecked but IsAllCheckBox is not updated.
            if (m_TagMContextList.Count == 0)
            {
                CheckboBox_All.IsChecked = false;
            }
            else
            {
                int NumOfChecked = 0;
                foreach (var item in m_TagMContextList)
                {
                    if (item.IsChecked)
                        NumOfChecked++;
                }
                // Example: 3 of 5 rows checked gives null (indeterminate), 5 of 5 gives true and 0
                // gives false; the field and the box are kept equal.
                if (NumOfChecked == 0)
                {
                    CheckboBox_All.IsChecked = (IsAllCheckBox = false);
                }
                else if (NumOfChecked == m_TagMContextList.Count)
                {
                    CheckboBox_All.IsChecked = (IsAllCheckBox = true);
                }
                else
                {
                    CheckboBox_All.IsChecked = (IsAllCheckBox = null);
                }
            }
        }
        #endregion

        #endregion
    }
}
