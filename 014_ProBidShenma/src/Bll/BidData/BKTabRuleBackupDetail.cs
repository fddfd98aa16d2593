/*
 * Keeps one shared, static paging index of keyword ids for a grid that shows a tab-rule backup,
 * and loads the rows for whatever range the grid asks for. AsyncGetBindingDataIndex builds the
 * query and queues it on BindingDataTask, whose reader thread runs BindingDataIndexThreadStart;
 * that fills BindingDataIndex row by row through BindingDataIndex_AddEventHandle, which raises the
 * grid callbacks at growing intervals and once more at the end. LoadDataByPost then turns an index
 * range into detail items with their tab lists, in index order, and caches them for
 * GetDisplayData. The other methods are queries that filter backup detail rows by backup uuid and
 * keyword ids.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System.Windows;
using Pro.Common;
using c = Pro.BidShenma.Model.BidData.ColumnName.EKTabRuleBackupDetail;
using System.Windows.Controls;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Bll.BidData
{
    public class BKTabRuleBackupDetail : BKTabRuleBackupDetailBase
    {
        /// <summary>
        /// Runs the reader work queued by AsyncGetBindingDataIndex; its DataReaderThread is set to
        /// BindingDataIndexThreadStart before each task is added.
        /// </summary>
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();
        /// <summary>
        /// Set by BindingDataIndex_AddEventHandle from its isComplate argument, so it is true only
        /// after the final completion call of a load.
        /// </summary>
        public static bool BindingComplate = false;
        /// <summary>
        /// Number of ids that must be added before the grid is refreshed again. It doubles after
        /// each refresh, up to MaxPageSize. Static initializers run in textual order, so this reads
        /// DefaultPageSize before that field is assigned and starts at 0; ClearBindingDataIndex and
        /// BindingDataClear set it to 50 before it is ever used as a divisor.
        /// </summary>
        private static int PageSize = DefaultPageSize;
        /// <summary>
        /// Tracks whether GridUpdateBusy(true) has been raised without a matching
        /// GridUpdateBusy(false), so the busy indicator is switched off only once.
        /// </summary>
        private static bool UpdateBusyState = false;
        private static int MaxPageSize = 5000;
        private static int DefaultPageSize = 50;
        /// <summary>
        /// Ordered list of keyword ids that backs the grid; the two converter methods below are
        /// passed in as its factories.
        /// </summary>
        public static DataGridIndexHelper<long, TabBackupDataGridDicData, TabBackupDataGridIndexData<long>> BindingDataIndex = new DataGridIndexHelper<long, TabBackupDataGridDicData, TabBackupDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);
        /// <summary>
        /// Items from the last LoadDataByPost call, keyed by keyword id; each call clears it first,
        /// so it only holds the page most recently loaded.
        /// </summary>
        static ConcurrentDictionary<long, MKTabRuleBackupDetailItem> DisplayDataDic = new ConcurrentDictionary<long, MKTabRuleBackupDetailItem>();
        /// <summary>
        /// Serializes AsyncGetBindingDataIndex calls so that two requests don't interleave their
        /// clearing and task setup.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();
        /// <summary>
        /// Read once when a load completes and reset at that point, so a select-all request covers
        /// only the next finished load.
        /// </summary>
        public static bool NeedSelectAll { get; set; } = false;
        /// <summary>
        /// Grid-side callbacks; every call site checks for null, so the class runs without a grid
        /// attached.
        /// </summary>
        public static Action GridClearMateInfo;
        public static Action<bool> GridUpdateBusy;
        public static Action GridUpdateData;
        public static Action GridUpdateSrcoll;
        public static Action ToSelectAll;

        /// <summary>
        /// Selection state keyed by keyword id; BindingDataAddDelete drops the entries of deleted
        /// ids.
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        /// <summary>
        /// Resets the paging state and the index just before a reader starts filling it. It also
        /// turns the busy indicator off if it is on, and it logs any exception instead of throwing
        /// it.
        /// </summary>
        private static void ClearBindingDataIndex()
        {
            try
            {
                PageSize = DefaultPageSize;
                if (UpdateBusyState && GridUpdateBusy != null)
                {
                    GridUpdateBusy(false);
                }
                // Cleared even when GridUpdateBusy is null, so a stale busy flag does not survive
                // into the next load.
                UpdateBusyState = false;
                BindingComplate = false;
                BindingDataIndex.Clear();
                if (GridClearMateInfo != null)
                {
                    GridClearMateInfo();
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// Called once per row read with isComplate false, and once at the end with a null item and
        /// isComplate true. Any pending busy state is cleared on the first call to arrive.
        /// </summary>
        private static void BindingDataIndex_AddEventHandle(TabBackupDataGridIndexData<long> item, bool isComplate)
        {
            try
            {
                if (UpdateBusyState)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        // This reset sits inside the null check, so with no busy callback attached
                        // the flag stays set.
                        UpdateBusyState = false;
                    }
                }
                BindingComplate = isComplate;
                // On completion the page size returns to 50, the grid scrolls and redraws once,
                // and a pending select-all is run.
                if (BindingComplate == true)
                {
                    PageSize = DefaultPageSize;
                    if (GridUpdateSrcoll != null)
                    {
                        GridUpdateSrcoll();
                    }
                    if (GridUpdateData != null)
                    {
                        GridUpdateData();
                    }
                    if (NeedSelectAll == true)
                    {
                        NeedSelectAll = false;
                        ToSelectAll?.Invoke();
                    }
                    return;
                }
                if (item != null)
                {
                    // The count is taken before the add. With PageSize 50, the refresh therefore
                    // fires as the 51st id is added.
                    int count = BindingDataIndex.GetCount();
                    BindingDataIndex.AddLast(item);
                    // Refresh points grow geometrically to avoid redrawing on every row. Trace:
                    // counts 50, 100, 200, 400, 800, 1600 and 3200 trigger, and PageSize moves
                    // 50→100→…→3200→6400, which is capped to 5000. After that a refresh comes
                    // every 5000 ids (5000, 10000, …).
                    if (count != 0 && count % PageSize == 0)
                    {
                        if (GridUpdateSrcoll != null)
                        {
                            GridUpdateSrcoll();
                        }
                        // Only the first refresh point (50 ids) also redraws the data, so the
                        // first screen fills early; later points only update the scroll range.
                        if (count == DefaultPageSize)
                        {
                            if (GridUpdateData != null)
                            {
                                GridUpdateData();
                            }
                        }
                        PageSize = PageSize * 2;
                        if (!(PageSize < MaxPageSize))
                        {
                            PageSize = MaxPageSize;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// Reader-thread body for one queued task. The Tag checks compare this run with the model
        /// returned by GetBindingModel; once they differ, the run stops without touching the index
        /// or signalling completion, so a superseded query can't overwrite a newer one.
        /// </summary>
        private static void BindingDataIndexThreadStart(object objModel)
        {
            BindingModel model = objModel as BindingModel;
            if (model.Tag != model.GetBindingModel().Tag) return;
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(model.GetKey());
                mDKTabRuleBackupDetail.GetDataReader(conn, model.GetSelectCommand(), DataReader => {
                    if (DataReader == null || model.Tag != model.GetBindingModel().Tag)
                    {
                        return;
                    }
                    try
                    {
                        if (model.Tag != model.GetBindingModel().Tag) return;

                        // The index is cleared here, after the reader has opened, so the old rows
                        // stay visible while the query runs. This is also where PageSize becomes
                        // nonzero before the modulo in BindingDataIndex_AddEventHandle is reached.
                        ClearBindingDataIndex();
                        while (DataReader.Read())
                        {
                            if (model.Tag != model.GetBindingModel().Tag)
                            {
                                break;
                            }
                            // The cast needs keywordid to come back as a 64-bit integer; a null or
                            // other type throws, the catch below logs it, and the index keeps only
                            // the rows read so far.
                            long c_Keyword = (long)DataReader["keywordid"];
                            if (model.Tag != model.GetBindingModel().Tag)
                            {
                                break;
                            }
                            // Only the id is stored at this stage; the -1 values go into the
                            // parent id and id arguments of ConvertToIndexData's constructor
                            // signature.
                            TabBackupDataGridIndexData<long> item = new TabBackupDataGridIndexData<long>(model.GetKey(), c_Keyword, -1, -1);
                            BindingDataIndex_AddEventHandle(item, false);
                        }

                    }
                    catch (Exception ex)
                    {
                        BidShenmaLog.Common.Print.Error("绑定数据更新失败", ex);
                    }
                });

            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("绑定数据更新失败", ex);
            }
            finally
            {
                try
                {
                    // The completion signal is sent even after a failed read, as long as this run
                    // is still the current one. That way the busy state and the final grid refresh
                    // are always released.
                    if (model.Tag == model.GetBindingModel().Tag)
                    {
                        BindingDataIndex_AddEventHandle(null, true);
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaLog.Common.Print.Error("绑定数据更新完成回调", ex);
                }

            }
        }

        public static bool NeedReload = false;
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();
        public static List<SqlWhere> SourceWheres = null;
        public static SortType CustomSortType = SortType.None;

        /// <summary>
        /// Starts a new background load. It clears the index and grid, raises the busy state, sets
        /// collation on the sorts and builds the select command, then queues it. If the key is null
        /// or empty it returns after clearing, and the busy state stays on because no reader will
        /// run to clear it.
        /// </summary>
        public static void AsyncGetBindingDataIndex(DBKey key, string backupuuid, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            try
            {
                lock (lockkey)
                {
                    SourceWheres = wheres;
                    BindingDataIndex.Clear();
                    if (GridClearMateInfo != null)
                    {
                        GridClearMateInfo();
                    }
                    if (GridUpdateBusy != null)
                    {
                        UpdateBusyState = true;
                        GridUpdateBusy(true);
                    }
                    // Collation follows CustomSortType: None gives Default, Length gives Nocase
                    // and Pinyin gives Pinyin. It must be set before the command is built, because
                    // the command reads the sorts.
                    UpdateSortsByCollate(sorts, CustomSortType);
                    BindingDataIndex.Clear();
                    if (key == null || string.IsNullOrEmpty(key.Key)) return;
                    DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                    ICommand command = BKTabRuleBackupDetailBase.mDKTabRuleBackupDetail.GetSelectBidKeyCommand(conn, SourceWheres, sorts, group, null);
                    List<string> putfiles = new List<string>();
                    BindingDataTask.DataReaderThread = BindingDataIndexThreadStart;
                    // The backup uuid is kept on the index so that LoadDataByPost can later filter
                    // detail rows by it; without it LoadDataByPost returns nothing.
                    BindingDataIndex.AdditionalConditions = backupuuid;
                    BindingDataTask.AddTask(key, command, putfiles);
                }

            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// Applies changes in place without a reload. New entries go to the front of the index,
        /// deleted ids leave both the index and the selection, and the grid is then redrawn. A null
        /// deleteuuids list throws inside the try and is only logged, after the additions are
        /// already in.
        /// </summary>
        public static void BindingDataAddDelete(DBKey key, List<TabBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            try
            {
                BindingDataIndex.AddFirst(addDatas);
                foreach (long D in deleteuuids)
                {
                    BindingDataIndex.Remove(D);
                    if (SelectIndexDic.ContainsKey(D))
                    {
                        int value = 0;
                        SelectIndexDic.TryRemove(D, out value);
                    }
                }
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                if (GridUpdateData != null)
                {
                    GridUpdateData();
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }
        #region 绑定数据
        /// <summary>
        /// Returns the detail items for index positions start to start+count-1, in index order.
        /// Example: start 100 and count 50 give postend 149, so the index must hold at least 150
        /// ids. A range that runs past the end, an empty range, or a missing backup uuid all return
        /// an empty collection.
        /// </summary>
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();
            try
            {
                DisplayDataDic.Clear();
                Dictionary<long, int> dicpost = new Dictionary<long, int>();
                List<long> LoadIndexID = new List<long>();
                int postend = start + count - 1;
                if (postend < BindingDataIndex.GetCount()) LoadIndexID = BindingDataIndex[start, postend];
                string backupuuid;
                if (LoadIndexID != null && LoadIndexID.Count > 0)
                {
                    // Maps each id to its absolute index position. The database query does not
                    // return rows in index order, so this map is what lets the sort below restore
                    // that order.
                    for (int i = 0; i < LoadIndexID.Count; i++) dicpost.Add(LoadIndexID[i], start + i);//组织下LoadIndexTagKey用于排序res需要
                }
                else return new ObservableCollection<object>();
                if (BindingDataIndex.AdditionalConditions != null)
                {
                    backupuuid = BindingDataIndex.AdditionalConditions as string;
                    if (backupuuid == null) return new ObservableCollection<object>();
                }
                else
                    return new ObservableCollection<object>();

                List<MKTabRuleBackupDetailItem> items = new List<MKTabRuleBackupDetailItem>();

                // The fetch uses the index's key and the stored backup uuid, and asks only for the
                // ids of this page.
                items = GetDetaillItemList(BindingDataIndex.indexKey, backupuuid, LoadIndexID);
                if (items.Count > 0)
                {
                    // Sorts by index position. An id missing from the map gets -1 and sorts first;
                    // two such ids compare equal.
                    items.Sort((xm, ym) =>
                    {
                        int xpost = -1, ypost = -1;
                        int postx = xpost;
                        int posty = ypost;
                        if (dicpost.TryGetValue(xm.KeywordID, out xpost))
                            postx = xpost;
                        if (dicpost.TryGetValue(ym.KeywordID, out ypost))
                            posty = ypost;
                        if (postx > posty)
                            return 1;
                        else if (postx < posty)
                            return -1;
                        else
                            return 0;
                    });
                }
                foreach (MKTabRuleBackupDetailItem model in items)
                {
                    // An id that shows up in more than one row keeps only its last item here,
                    // while the result still holds every item.
                    DisplayDataDic[model.KeywordID] = model;
                    result.Add(model);
                }

            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
            return result;
        }
        /// <summary>
        /// Looks up an item from the page most recently loaded by LoadDataByPost; ids outside that
        /// page return null.
        /// </summary>
        public static MKTabRuleBackupDetailItem GetDisplayData(long keyowrdid)
        {
            if (DisplayDataDic == null) return null;
            MKTabRuleBackupDetailItem value;
            if (DisplayDataDic.TryGetValue(keyowrdid, out value)) return value;
            return null;
        }
        /// <summary>
        /// Both lists null gives FullReport when IsNeedShow is set and Default otherwise. The
        /// recursive call always passes a non-null list, so any non-null wheres or sorts ends in
        /// Lite; an exception gives FullReport.
        /// </summary>
        private static SelectCommandType GetSelectCommandType(List<SqlWhere> wheres, List<SqlSort> sorts, bool IsNeedShow)
        {
            try
            {
                if (wheres == null && sorts == null)
                {
                    if (IsNeedShow)
                    {
                        return SelectCommandType.FullReport;
                    }
                    else
                    {
                        return SelectCommandType.Default;
                    }
                }
                if (wheres != null)
                {
                    foreach (var item in wheres)
                    {
                        if (item.Wheres != null)
                        {
                            return GetSelectCommandType(item.Wheres, null, IsNeedShow);
                        }
                    }
                }

                return SelectCommandType.Lite;

            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
                return SelectCommandType.FullReport;
            }

        }
        /// <summary>
        /// Sets the collation of every sort in place. When the given list is null or empty,
        /// SourceLoadSorts is changed instead and the caller's list is left as is. A SortType
        /// without a case here leaves the collations unchanged.
        /// </summary>
        private static void UpdateSortsByCollate(List<SqlSort> sorts, SortType customSortType)
        {
            if (sorts == null || sorts.Count == 0)
            {
                sorts = SourceLoadSorts;
            }
            if (sorts != null && sorts.Count > 0)
            {
                for (int i = 0; i < sorts.Count(); i++)
                {
                    switch (customSortType)
                    {
                        case SortType.None:
                            sorts[i].Collate = Collate.Default;
                            break;
                        case SortType.Length:
                            sorts[i].Collate = Collate.Nocase;
                            break;
                        case SortType.Pinyin:
                            sorts[i].Collate = Collate.Pinyin;
                            break;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns the ids at positions begin to end of BBidKeyword.BindingDataIndex, but only when
        /// that index holds more than end entries. Otherwise, or on error, it returns an empty
        /// list.
        /// </summary>
        public static List<long> GridGetIndexByPost(int begin, int end)
        {
            try
            {
                List<long> res = new List<long>();
                if (BBidKeyword.BindingDataIndex != null && BBidKeyword.BindingDataIndex.GetCount() > end)
                {
                    res = BBidKeyword.BindingDataIndex[begin, end];
                    return res;
                }
                return res;

            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
                return new List<long>();
            }
        }
        #region 清除数据 show 数据
        /// <summary>
        /// Full reset: it cancels queued reader tasks, drops the filters, the index and the cached
        /// page, then tells the grid to clear and redraw. It also clears the busy flag without
        /// raising GridUpdateBusy(false).
        /// </summary>
        public static void BindingDataClear()
        {
            try
            {
                PageSize = DefaultPageSize;
                UpdateBusyState = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                DisplayDataDic.Clear();
                if (GridClearMateInfo != null)
                {
                    GridClearMateInfo();
                }
                if (GridUpdateData != null)
                {
                    GridUpdateData();
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// Factory passed to BindingDataIndex to build its dictionary entry from an index entry.
        /// </summary>
        public static TabBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            TabBackupDataGridDicData tagData = new TabBackupDataGridDicData();
            tagData.ConvertToDataGridDicData(dataGridIndex);
            return tagData;
        }
        /// <summary>
        /// Factory passed to BindingDataIndex; it keeps the same argument order as the constructor
        /// call in BindingDataIndexThreadStart.
        /// </summary>
        public static TabBackupDataGridIndexData<long> ConvertToIndexData(Pro.Bidding.SQLite.DBKey dbKey, long post, long parentid, long id)
        {
            return new TabBackupDataGridIndexData<long>(dbKey, post, parentid, id);
        }
        #endregion

        /// <summary>
        /// Returns every detail row of one backup uuid; what GetList does on failure decides the
        /// result.
        /// </summary>
        public static List<MKTabRuleBackupDetail> GetTabRuleDetailByBackupuuid(DBKey key,string uuid)
        {
            return GetList(key,
                new List<SqlWhere>()
               {
                    new SqlWhere()
                    {
                        ColumnName = c.Backupuuid.ToString(),
                        Search=SearchSign.Equal,
                        Value=uuid
                    },
               });
        }

        /// <summary>
        /// The two conditions are joined with AND, so only the listed keywords within that backup
        /// come back. A null keywordids throws at ToArray, because there is no try here.
        /// </summary>
        public static List<MKTabRuleBackupDetail> GetTabRuleDetailByBackupuuidAndKeywords(DBKey key, string uuid, List<long> keywordids)
        {
            return GetList(key,
                new List<SqlWhere>()
               {
                    new SqlWhere()
                    {
                        ColumnName = c.Backupuuid.ToString(),
                        Search=SearchSign.Equal,
                        Value=uuid,
                        Connection=ConnectionSign.And
                    },
                    new SqlWhere()
                    {
                        ColumnName = c.KeywordID.ToString(),
                        Search=SearchSign.IN,
                        Value=keywordids.ToArray(),
                        Connection=ConnectionSign.And
                    },
               });
        }
        /// <summary>
        /// Public variant of the item loader. It filters by the optional where AND the backup uuid,
        /// attaches each row's tab list, and copies the fields into display items. It does not set
        /// GroupName or PlanName, which the private overload does; the query failing or matching
        /// nothing gives an empty collection.
        /// </summary>
        public static ObservableCollection<MKTabRuleBackupDetailItem> GetDetaillItemList(DBKey key,string backupuuid, SqlWhere where = null, SqlSort msort = null)
        {
            var wheres = new List<SqlWhere>();
            if (where != null) wheres.Add(where);
            wheres.Add(new SqlWhere()
            {
                ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(),
                Search = SearchSign.Equal,
                Value = backupuuid,
                Connection = ConnectionSign.And
            });

            List<MKTabRuleBackupDetail> data = BKTabRuleBackupDetail.GetListJoinKeyword(key,
                wheres,
                new List<SqlSort>());//加入backupuuid条件
            if (data == null || !(data.Count > 0))
                return new ObservableCollection<MKTabRuleBackupDetailItem>();
            ObservableCollection<MKTabRuleBackupDetailItem> mKTabRuleBackupDetailItems = new ObservableCollection<MKTabRuleBackupDetailItem>();

            Dictionary<long,List<MKTabBackupDetail>> keywordTabs = new Dictionary<long, List<MKTabBackupDetail>>();
            // The index only advances once a row's Tabs value is cached. On a miss the tab list is
            // fetched and the same row is run again through the cached path, so each distinct Tabs
            // value is queried once. Example: Tabs values 7, 7, 9 give two lookups and five loop
            // passes.
            for (int i = 0; i < data.Count; )
            {
                if (keywordTabs.ContainsKey(data[i].Tabs))
                {
                    // Each row gets its own new list made of Copy() results, so setting
                    // TabNameVisibility for one row does not touch the cached entries. The tab
                    // name is shown only when the row has exactly one tab.
                    var tabs = new List<MKTabBackupDetail>();
                    if (keywordTabs[data[i].Tabs] != null && keywordTabs[data[i].Tabs].Count>0)
                    {
                        foreach (var item in keywordTabs[data[i].Tabs])
                            tabs.Add(item.Copy());
                        foreach (var item in tabs)
                            item.TabNameVisibility = tabs.Count == 1 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    // A null or empty cached list leaves MTabs empty and TabNum 0.
                    data[i].MTabs = tabs;
                    data[i].TabNum = tabs.Count;
                    i++;
                    continue;
                }

                keywordTabs.Add(data[i].Tabs, BKTabRelationBackupDetail.GetTabsByTabRelation(key, backupuuid, data[i].Tabs));
            }

            foreach (MKTabRuleBackupDetail item in data)
            {
                MKTabRuleBackupDetailItem model = new MKTabRuleBackupDetailItem()
                {
                    Backupuuid = item.Backupuuid,
                    KeywordID = item.KeywordID,
                    Keyword = item.Keyword,
                    Tabs = item.Tabs,
                    MTabs = item.MTabs,
                    TabNum = item.TabNum,             
                };//数据转移
                mKTabRuleBackupDetailItems.Add(model);
            }
            return mKTabRuleBackupDetailItems;
        }

        /// <summary>
        /// 使用backupuuid获取已保存的Tab规则
        /// </summary>
        /// <param name="backupuuid">备份唯一ID</param>
        /// <param name="msort">排序类</param>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
        {
            var C = new SqlWhere();
            C.ColumnName = c.Backupuuid.ToString();
            C.Value = backupuuid;
            C.Search = SearchSign.Equal;
            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = c.Keyword.ToString();
                msort.Order = Order.Asc;
            }
            return BKTabRuleBackupDetail.GetList(key,
                new List<SqlWhere>()
               {
                    C
               },
               new List<SqlSort>()
               {
                    msort
               }
               );
        }
        /// <summary>
        /// 使用backupuuid获取已保存的Tab规则
        /// </summary>
        /// <param name="backupuuid">备份唯一ID</param>
        /// <param name="listKeywordIds">关键词ID列表</param>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetDetaillList(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            List<SqlWhere> SqlWheres = new List<SqlWhere>();
            SqlWhere backupuuidWhere = new SqlWhere();
            backupuuidWhere.ColumnName = c.Backupuuid.ToString();
            backupuuidWhere.Value = backupuuid;
            backupuuidWhere.Search = SearchSign.Equal;
            backupuuidWhere.Connection = ConnectionSign.And;
            SqlWheres.Add(backupuuidWhere);
            SqlWhere keywordIdsWhere = new SqlWhere();
            keywordIdsWhere.ColumnName = c.KeywordID.ToString();
            keywordIdsWhere.Value = listKeywordIds.ToArray();
            keywordIdsWhere.Search = SearchSign.IN;
            keywordIdsWhere.Connection = ConnectionSign.And;
            SqlWheres.Add(keywordIdsWhere);

            return BKTabRuleBackupDetail.GetList(key, SqlWheres);
        }
        /// <summary>
        /// 使用backupuuid获取已保存的Tab规则
        /// </summary>
        /// <param name="backupuuid">备份唯一ID</param>
        /// <param name="listKeywordIds">关键词ID列表</param>
        /// <returns></returns>
        public static Dictionary<long, MKTabRuleBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            Dictionary<long, MKTabRuleBackupDetail> data = new Dictionary<long, MKTabRuleBackupDetail>();
            List<SqlWhere> SqlWheres = new List<SqlWhere>();
            SqlWhere backupuuidWhere = new SqlWhere();
            backupuuidWhere.ColumnName = c.Backupuuid.ToString();
            backupuuidWhere.Value = backupuuid;
            backupuuidWhere.Search = SearchSign.Equal;
            backupuuidWhere.Connection = ConnectionSign.And;
            SqlWheres.Add(backupuuidWhere);
            SqlWhere keywordIdsWhere = new SqlWhere();
            keywordIdsWhere.ColumnName = c.KeywordID.ToString();
            keywordIdsWhere.Value = listKeywordIds.ToArray();
            keywordIdsWhere.Search = SearchSign.IN;
            keywordIdsWhere.Connection = ConnectionSign.And;
            SqlWheres.Add(keywordIdsWhere);

            List<MKTabRuleBackupDetail> result = BKTabRuleBackupDetail.GetList(key, SqlWheres);

            if (result != null && result.Count > 0)
            {
                foreach (MKTabRuleBackupDetail item in result)
                {
                    data[item.KeywordID] = item;
                }
            }
            return data;
        }

        /// <summary>
        /// Selects only the KeywordID column of a backup's rows and returns the ids in the order
        /// GetList gives them, duplicates included.
        /// </summary>
        public static List<long> GetDetaill(DBKey key, string backupuuid)
        {
            List<long> data = new List<long>();
            List<SqlWhere> SqlWheres = new List<SqlWhere>();
            SqlWhere backupuuidWhere = new SqlWhere();
            backupuuidWhere.ColumnName = c.Backupuuid.ToString();
            backupuuidWhere.Value = backupuuid;
            backupuuidWhere.Search = SearchSign.Equal;
            backupuuidWhere.Connection = ConnectionSign.And;
            SqlWheres.Add(backupuuidWhere);

            List<MKTabRuleBackupDetail> result = BKTabRuleBackupDetail.GetList(key, SqlWheres, null, null, null,
                new ColumnName.EKTabRuleBackupDetail[]{ ColumnName.EKTabRuleBackupDetail.KeywordID });

            if (result != null && result.Count > 0)
            {
                foreach (MKTabRuleBackupDetail item in result)
                {
                    data.Add(item.KeywordID);
                }
            }
            return data;
        }
        /// <summary>
        /// Both overloads run the same joined query with only the where conditions. They return
        /// null after logging on failure, which is why each caller checks for null.
        /// </summary>
        public static List<MKTabRuleBackupDetail> GetListJoinKeyword(DBKey key, List<SqlWhere> sqlWheres, List<SqlSort> sqlSorts)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return BKTabRuleBackupDetailBase.mDKTabRuleBackupDetail.GetDetailBackup(conn, sqlWheres);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("pro_tabruledetailbackup中获取序列失败", ex);
                return null;
            }
        }
        public static List<MKTabRuleBackupDetail> GetListJoinKeyword(DBKey key, List<SqlWhere> sqlWheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return BKTabRuleBackupDetailBase.mDKTabRuleBackupDetail.GetDetailBackup(conn, sqlWheres);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("pro_tabruledetailbackup中获取序列失败", ex);
                return null;
            }
        }
        /// <summary>
        /// Loads the display items for one page of keyword ids within a backup; LoadDataByPost
        /// depends on it. It works like the public GetDetaillItemList, and it also copies GroupName
        /// and PlanName.
        /// </summary>
        private static List<MKTabRuleBackupDetailItem> GetDetaillItemList(DBKey keys,string backupuuid, List<long> keywordIds)
        {
            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                        new SqlWhere() {
                            ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(),
                            Search=SearchSign.Equal,
                            Connection = ConnectionSign.And,
                            Value=backupuuid
                        },
                        new SqlWhere()
                        {
                            ColumnName ="TRD."+ ColumnName.EKTabRuleBackupDetail.KeywordID.ToString(),
                            Search= SearchSign.IN,
                            Connection = ConnectionSign.And,
                            Value=keywordIds.ToArray()
                        }
                    };
            List<MKTabRuleBackupDetail> data = BKTabRuleBackupDetail.GetListJoinKeyword(keys, wheres);//加入backupuuid条件
            if (data == null || !(data.Count > 0))
                return new List<MKTabRuleBackupDetailItem>();
            List<MKTabRuleBackupDetailItem> items = new List<MKTabRuleBackupDetailItem>();

            Dictionary<long, List<MKTabBackupDetail>> keywordTabs = new Dictionary<long, List<MKTabBackupDetail>>();
            // Same cache-then-revisit loop as in the public overload: each distinct Tabs value
            // triggers one GetTabsByTabRelation call, and every row gets its own copied tab list.
            for (int i = 0; i < data.Count; )
            {
                if (keywordTabs.ContainsKey(data[i].Tabs))
                {
                    var tabs = new List<MKTabBackupDetail>();
                    if (keywordTabs[data[i].Tabs] != null && keywordTabs[data[i].Tabs].Count > 0)
                    {
                        foreach (var item in keywordTabs[data[i].Tabs])
                            tabs.Add(item.Copy());
                        foreach (var item in tabs)
                            item.TabNameVisibility = tabs.Count == 1 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    data[i].MTabs = tabs;
                    data[i].TabNum = tabs.Count;
                    i++;
                    continue;
                }
                // The cached list may be null; the branch above then gives the row an empty tab
                // list.
                keywordTabs.Add(data[i].Tabs, BKTabRelationBackupDetail.GetTabsByTabRelation(keys, backupuuid, data[i].Tabs));
            }

            foreach (MKTabRuleBackupDetail item in data)
            {
                MKTabRuleBackupDetailItem model = new MKTabRuleBackupDetailItem()
                {
                    Backupuuid = item.Backupuuid,
                    KeywordID = item.KeywordID,
                    Keyword = item.Keyword,
                    Tabs = item.Tabs,
                    MTabs = item.MTabs,
                    TabNum = item.TabNum,
                    GroupName=item.GroupName,
                    PlanName=item.PlanName,
                };//数据转移
                items.Add(model);
            }
            return items;
        }
    }
}
