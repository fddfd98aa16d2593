/*
 * Reads and updates price-backup detail rows in SQLite and feeds a virtualised data grid from
 * them. The query helpers build SqlWhere filters on Backupuuid, and sometimes on KeywordID, and
 * pass them to the inherited GetList or Update. The grid side keeps its state in static members.
 * AsyncGetBindingDataIndex queues a reader task whose callback, ReaderBidKeyValueThread, streams
 * row keys into BindingDataIndex through AddToViewModel, which fires the UI callbacks at growing
 * intervals and once more on finish. LoadDataByPost turns a slice of that index back into full
 * models for the visible rows and caches them for GetDisplayData, while BindingDataAddDelete and
 * BindingDataClear patch or reset the state between loads.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Windows;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 保价流通任务详情
    /// </summary>
    public class BKPriceBackupDetail : BKPriceBackupDetailBase
    {
        #region 宝贝关键词匹配信息
        /// <summary>
        /// Both filters are ANDed, so the query returns rows of one backup whose KeywordID is in
        /// listKeywordIds. The result is keyed by KeywordID, so if two rows share a KeywordID the
        /// later row from GetList overwrites the earlier one. No matches, or a null list from
        /// GetList, give an empty dictionary rather than null.
        /// </summary>
        public static Dictionary<long, Model.BidData.MKPriceBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            Dictionary<long, Model.BidData.MKPriceBackupDetail> dic = new Dictionary<long, Model.BidData.MKPriceBackupDetail>();
            List<SqlWhere> list = new List<SqlWhere>();
            SqlWhere search = new SqlWhere();
            search.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            search.Value = backupuuid;
            search.Search = SearchSign.Equal;
            search.Connection = ConnectionSign.AND;
            list.Add(search);
            search = new SqlWhere();
            search.ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString();
            // The id list is passed as an array for the IN operator.
            search.Value = listKeywordIds.ToArray();
            search.Search = SearchSign.In;
            search.Connection = ConnectionSign.AND;
            list.Add(search);
            List<Model.BidData.MKPriceBackupDetail> modellist = GetList(key, list, null, null, null);
            if (modellist != null && modellist.Count > 0)
            {
                foreach (Model.BidData.MKPriceBackupDetail model in modellist)
                {
                    dic[model.KeywordID] = model;
                }
            }
            return dic;
        }
        /// <summary>
        /// This is the paged variant, and limit is handed to GetList unchanged. When no sort is
        /// given, rows come back ordered by Keyword ascending.
        /// </summary>
        public static List<MKPriceBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlLimit limit, SqlSort msort = null)
        {
            SqlWhere search = new SqlWhere();
            search.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            search.Value = backupuuid;
            search.Search = SearchSign.Equal;

            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKPriceBackupDetail.Keyword.ToString();
                msort.Order = Order.Asc;
            }
            return GetList(key, new List<SqlWhere> { search }, new List<SqlSort> { msort }, null, limit);
        }
        /// <summary>
        /// 获取明细数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="msort"></param>
        /// <returns></returns>
        public static List<Model.BidData.MKPriceBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
        {
            // This uses the same filter and default Keyword ascending order as the paged overload
            // but passes no limit, so every detail row of the backup is loaded.
            SqlWhere search = new SqlWhere();
            search.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            search.Value = backupuuid;
            search.Search = SearchSign.Equal;
            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKPriceBackupDetail.Keyword.ToString();
                msort.Order = Order.Asc;
            }
            return GetList(key, new List<SqlWhere> { search }, new List<SqlSort> { msort }, null, null);
        }

        /// <summary>
        /// Returns only the KeywordID values of the backup's detail rows, and the column array asks
        /// GetList to fill just that column. No sort is passed, so the order is whatever GetList
        /// yields, and duplicates are kept. An empty or null result gives an empty list.
        /// </summary>
        public static List<long> GetDetaill(DBKey key, string backupuuid)
        {
            List<long> list = new List<long>();
            List<SqlWhere> searchs = new List<SqlWhere>();
            SqlWhere search = new SqlWhere();
            search.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            search.Value = backupuuid;
            search.Search = SearchSign.Equal;
            search.Connection = ConnectionSign.AND;
            searchs.Add(search);
            List<MKPriceBackupDetail> models = GetList(key, searchs, null, null, null, new ColumnName.EKPriceBackupDetail[] { ColumnName.EKPriceBackupDetail.KeywordID });
            if (models != null && models.Count > 0)
            {
                foreach (Model.BidData.MKPriceBackupDetail model in models)
                {
                    list.Add(model.KeywordID);
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the same Backupuuid plus KeywordID IN filter as GetDetaillDic and returns the rows
        /// as a list. The values in backupdetailuuids are matched against the KeywordID column.
        /// LoadDataByPost calls it to fetch the models for one visible slice.
        /// </summary>
        private static List<Model.BidData.MKPriceBackupDetail> GetDisplayDataList(DBKey key, string backupuuid, List<long> backupdetailuuids)
        {
            List<SqlWhere> searchs = new List<SqlWhere>
            {
                new SqlWhere { ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.AND, Value = backupuuid },
                new SqlWhere { ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.AND, Value = backupdetailuuids.ToArray() }
            };
            return GetList(key, searchs, null, null, null);
        }
        #endregion 宝贝关键词匹配信息

        #region "DataGrid逻辑"
        /// <summary>
        /// When true, the finish branch of AddToViewModel calls ToSelectAll after the final
        /// refresh.
        /// </summary>
        public static bool NeedSelectAll { get; set; }

        /// <summary>
        /// Runs the queued reader commands. AsyncGetBindingDataIndex sets its DataReaderThread to
        /// ReaderBidKeyValueThread before adding a task, and BindingDataClear clears its tasks.
        /// </summary>
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();
        /// <summary>
        /// AddToViewModel sets this to true when the reader reports finish. ToDefaultScroll and
        /// BindingDataClear set it back to false.
        /// </summary>
        public static bool BindingComplate = false;
        /// <summary>
        /// 实时更新每次显示的条数
        /// </summary>
        private static int _realSrcollAddLocalInt = _initSrcollAddLocalInt;
        /// <summary>
        /// Set when AsyncGetBindingDataIndex has told the grid it is busy. AddToViewModel clears it
        /// and calls GridUpdateBusy(false) on its next call.
        /// </summary>
        private static bool _updateBusy = false;
        /// <summary>
        /// 缩放还原的最大值
        /// </summary>
        private static int _resetSrcollAddLocalInt = 5000;
        /// <summary>
        /// 默认初始化缩放基数 L* 2 * 2
        /// </summary>
        private const int _initSrcollAddLocalInt = 50;

        /// <summary>
        /// 数据源
        /// </summary>
        public static DataGridIndexHelper<long, PriceBackupDataGridDicData, PriceBackupDataGridIndexData<long>>
BindingDataIndex = new DataGridIndexHelper<long, PriceBackupDataGridDicData, PriceBackupDataGridIndexData<long>>(
ConvertToDicData, ConvertToIndexData);

        /// <summary>
        /// Holds the models of the last slice returned by LoadDataByPost, keyed by KeywordID. It is
        /// cleared on every LoadDataByPost call and by BindingDataClear, and GetDisplayData reads
        /// from it.
        /// </summary>
        private static ConcurrentDictionary<long, MKPriceBackupDetail> _dicDisplayData = new ConcurrentDictionary<long, MKPriceBackupDetail>();

        /// <summary>
        /// 绑定数据回收锁
        /// </summary>
        public static readonly object lockkey = MyTools.NewGuid();

        /// <summary>
        /// These grid callbacks are assigned from outside. Every call site checks for null first,
        /// so an unset callback is simply skipped.
        /// </summary>
        public static Action GridClearMateInfo = null;

        public static Action<bool> GridUpdateBusy = null;
        /// <summary>
        /// 听辩回调
        /// </summary>
        public static Action GridUpdateData = null;

        public static Action GridUpdateSrcoll = null;

        public static Action ToSelectAll = null;

        /// <summary>
        /// BindingDataAddDelete removes the entries of deleted rows from this map.
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        public static bool NeedReload = false;

        /// <summary>
        /// Fallback sort list whose Collate values SortByCustomSortType rewrites when the caller
        /// passes no sorts.
        /// </summary>
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();

        /// <summary>
        /// The filter of the current load, stored by AsyncGetBindingDataIndex and used to build its
        /// command. BindingDataClear resets it to null.
        /// </summary>
        public static List<SqlWhere> SourceWheres = null;

        /// <summary>
        /// AsyncGetBindingDataIndex reads this to choose the collation for the sort columns.
        /// </summary>
        public static SortType CustomSortType = SortType.None;

        /// <summary>
        /// 滚动至默认值
        /// </summary>
        private static void ToDefaultScroll()
        {
            try
            {
                // Called at the start of each reader callback, before any row is added, so a new
                // result starts from an empty index and the 50-row step. It also resets
                // _updateBusy to false without invoking GridUpdateBusy.
                _realSrcollAddLocalInt = _initSrcollAddLocalInt;
                _updateBusy = false;
                BindingComplate = false;
                BindingDataIndex.Clear();
                GridClearMateInfo?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定完成释放前台锁  sqlite子线程不停绑定
        /// </summary>
        /// <param name="data"></param>
        /// <param name="finish"></param>
        private static void AddToViewModel(PriceBackupDataGridIndexData<long> data, bool finish)
        {
            // Called from the reader once per row with finish false, then once with null data and
            // finish true.
            try
            {
                //绑定初时及完成后解锁
                if (_updateBusy)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        _updateBusy = false;
                    }
                }
                // A finish value of true ends the load: the step is reset and the grid gets one
                // last scroll and data refresh. No row is added in that call.
                BindingComplate = finish;//加载任务完成
                if (BindingComplate)
                {
                    _realSrcollAddLocalInt = _initSrcollAddLocalInt;
                    //完成绑定时
                    GridUpdateSrcoll?.Invoke();
                    GridUpdateData?.Invoke();

                    if (NeedSelectAll) ToSelectAll?.Invoke();
                    return;
                }
                else if (data != null)
                {
                    // count is taken before AddLast, so the check below sees the number of rows
                    // already present; for example, it fires while the 51st row is being added.
                    int count = BindingDataIndex.GetCount();

                    BindingDataIndex.AddLast(data);

                    //绑定中时
                    //每次_realSrcollAddLocalInt的倍数更新

                    if (count != 0)

                        if (count % _realSrcollAddLocalInt == 0)
                        {
                            // With the 50 start and 5000 cap, the grid refreshes at counts 50,
                            // 100, 200, 400, 800, 1600 and 3200. After that the doubled step of
                            // 6400 is capped to 5000, so refreshes come at 5000, 10000 and each
                            // further multiple of 5000. Only the refresh at 50 also calls
                            // GridUpdateData; the later ones update only the scroll range until
                            // finish.
                            GridUpdateSrcoll?.Invoke();

                            if (count == _initSrcollAddLocalInt)
                                GridUpdateData?.Invoke();

                            _realSrcollAddLocalInt = _realSrcollAddLocalInt * 2;

                            if (!(_realSrcollAddLocalInt < _resetSrcollAddLocalInt))
                            {
                                _realSrcollAddLocalInt = _resetSrcollAddLocalInt;
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 获取sqlite结果集
        /// </summary>
        /// <param name="callbackString"></param>
        private static void ReaderBidKeyValueThread(object callbackString)
        {
            // The argument is read as an EReaderBidKeyValueModel. Its Tag is compared with the
            // config's current Tag at several points: before connecting, before and during
            // reading, and before the finish call. When the two differ, the reader stops without
            // adding further rows or signalling finish.
            EReaderBidKeyValueModel model = callbackString as EReaderBidKeyValueModel;
            if (model.Tag != model.GetReaderBidKeyValueConfig().Tag) return;

            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(model.GetDbKey());

                mDKPriceBackupDetail.GetDataReader(connection, model.GetSqlCommand(), new DBDataReaderCallBack(delegate (DbDataReader DataReader)
                {
                    if (DataReader == null || model.Tag != model.GetReaderBidKeyValueConfig().Tag) return;

                    try
                    {
                        if (model.Tag != model.GetReaderBidKeyValueConfig().Tag) return;
                        // Clears the index again inside the callback so that rows from this reader
                        // start at position 0.
                        ToDefaultScroll();

                        while (DataReader.Read())
                        {
                            if (model.Tag != model.GetReaderBidKeyValueConfig().Tag)
                            {
                                break;
                            }
                            // Only the uuid column is read, and it becomes the index key. The
                            // parentid and id arguments are set to -1, matching the parameter
                            // order of ConvertToIndexData.
                            long key = (long)DataReader[ColumnName.ECommon.uuid.ToString()];
                            if (model.Tag != model.GetReaderBidKeyValueConfig().Tag)
                            {
                                break;
                            }

                            PriceBackupDataGridIndexData<long> data = new PriceBackupDataGridIndexData<long>(model.GetDbKey(), key, -1L, -1L);

                            AddToViewModel(data, false);
                        }
                    }

                    catch (Exception ex)
                    {
                        BidQH360Log.Common.Print.Error($"Info:{model.GetDbKey()}", ex);
                    }
                }));
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error($"Info:{model.GetDbKey()}", ex);
            }
            finally
            {
                //读取完毕通知
                try
                {
                    // The finish signal is sent in finally, so it also follows a read that throws,
                    // but only if this reader's Tag is still current.
                    if (model.Tag == model.GetReaderBidKeyValueConfig().Tag)
                    {
                        AddToViewModel(null, finish: true);
                    }
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("ReaderBidKeyValueThreadCallback", ex);
                }
            }
        }

        /// <summary>
        /// 每次读取一份新数据时处理
        /// </summary>
        public static void AsyncGetBindingDataIndex(DBKey key, string backupuuid, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            try
            {
                // Under lockkey, the previous index is cleared and the grid is marked busy before
                // the new command is queued. The key check comes after this reset, so a null or
                // empty key leaves the index empty and returns without queuing anything.
                lock (lockkey)
                {
                    SourceWheres = wheres;
                    BindingDataIndex.Clear();
                    GridClearMateInfo?.Invoke();
                    if (GridUpdateBusy != null)
                    {
                        _updateBusy = true;
                        GridUpdateBusy(true);
                    }
                    // Applies the collation for CustomSortType to the sort columns before the
                    // command is built.
                    SortByCustomSortType(sorts, CustomSortType);
                    BindingDataIndex.Clear();
                    if (key == null || string.IsNullOrEmpty(key.Key)) return;
                    DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                    ICommand cSql = mDKPriceBackupDetail.GetSelectBidKeyCommand(connection, SourceWheres, sorts, group, null);
                    List<string> listparam = new List<string>();
                    BindingDataTask.DataReaderThread = ReaderBidKeyValueThread;
                    // backupuuid is stored on the index so that LoadDataByPost can re-query the
                    // detail rows for a slice later.
                    BindingDataIndex. AdditionalConditions=backupuuid;
                    // AddTask queues the command; the rows arrive later through
                    // ReaderBidKeyValueThread.
                    BindingDataTask.AddTask(key, cSql, listparam);
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 更新数据源 推送处插入一批 删除一批
        /// </summary>
        /// <param name="key"></param>
        /// <param name="addDatas"></param>
        /// <param name="deleteuuids"></param>
        public static void BindingDataAddDelete(DBKey key, List<PriceBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            // Applies pushed changes: new rows go to the front of the index, deleted ids are
            // removed from the index and the selection map, and then the grid redraws once. This
            // method does not take lockkey. A null deleteuuids makes the foreach throw inside the
            // try, and the exception is only logged.
            try
            {
                BindingDataIndex.AddFirst(addDatas);
                foreach (long deleteuuid in deleteuuids)
                {
                    BindingDataIndex.Remove(deleteuuid);
                    if (SelectIndexDic.ContainsKey(deleteuuid))
                    {
                        int i = 0;
                        // TryRemove needs an out variable; the removed index value is discarded.
                        SelectIndexDic.TryRemove(deleteuuid, out i);
                    }
                }
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                // Only asks the grid to re-read its data.
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 滚动条加载数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            ObservableCollection<object> keywords = new ObservableCollection<object>();
            try
            {
                // Clearing first means GetDisplayData serves only the slice from this call, and on
                // any early return the cache stays empty.
                _dicDisplayData.Clear();
                Dictionary<long, int> dicpost = new Dictionary<long, int>();
                List<long> backupdetailuuids = new List<long>();
                // end is inclusive: start 20 with count 10 gives end 29. The slice is read only
                // when end is below the index count, so with 100 rows, start 95 and count 10 give
                // end 104 and an empty result.
                int end = start + count - 1;

                if (end < BindingDataIndex.GetCount())
                    backupdetailuuids = BindingDataIndex[start, end];

                if (backupdetailuuids != null && backupdetailuuids.Count > 0)
                {
                    // dicpost maps each key to its absolute row position, so with start 20 the
                    // first key maps to 20 and the next to 21. A repeated key makes Add throw,
                    // which is logged, and the method returns an empty collection.
                    for (int i = 0; i < backupdetailuuids.Count; i++)
                        dicpost.Add(backupdetailuuids[i], (start + i));
                }
                else return new ObservableCollection<object>();

                // The backup id comes from AdditionalConditions, which AsyncGetBindingDataIndex
                // sets; without it there is nothing to query.
                if (BindingDataIndex.AdditionalConditions == null) return new ObservableCollection<object>();
                string backupuuid = BindingDataIndex.AdditionalConditions as string;
                if (backupuuid == null) return new ObservableCollection<object>();
                List<MKPriceBackupDetail> datas = new List<MKPriceBackupDetail>();
                datas = GetDisplayDataList(BindingDataIndex.indexKey, backupuuid, backupdetailuuids);

                if (datas.Count > 0)
                {
                    // The database returns rows in its own order, so they are re-sorted by grid
                    // position. A row whose KeywordID is not in dicpost gets -1 and sorts ahead of
                    // all matched rows.
                    datas.Sort((xm, ym) => {
                        //数值越小越靠前 
                        int vx = -1;
                        int vy = -1;
                        int v;
                        if (dicpost.TryGetValue(xm.KeywordID, out v))
                            vx = v;
                        if (dicpost.TryGetValue(ym.KeywordID, out v))
                            vy = v;
                        if (vx > vy) return 1;
                        else if (vx < vy) return -1;
                        else return 0;
                    });
                }
                // Each returned model is cached by KeywordID for GetDisplayData and added to the
                // collection in position order.
                foreach (MKPriceBackupDetail data in datas)
                {
                    _dicDisplayData[data.KeywordID] = data;
                    keywords.Add(data);
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
            return keywords;
        }

        /// <summary>
        /// Looks up a model from the slice of the last LoadDataByPost call; any id outside that
        /// slice returns null.
        /// </summary>
        public static MKPriceBackupDetail GetDisplayData(long keyowrdid)
        {
            if (_dicDisplayData == null) return null;
            MKPriceBackupDetail model;
            if (_dicDisplayData.TryGetValue(keyowrdid, out model)) return model;
            return null;
        }

        /// <summary>
        /// 是否使用直接读取逻辑
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="isExport">如果是导出功能读详情 这里可以考虑不受搜索影响</param>
        /// <returns></returns>
        private static SelectCommandType GetSelectCommandType(List<SqlWhere> wheres, List<SqlSort> sorts, bool isExport)
        {
            // With no filter and no sort, export gets FullReport and list display gets Default,
            // while any filter, or a sort alone, gives Lite. A nested group triggers recursion on
            // the first where that has one, but that call always passes a non-null list and no
            // sorts, so it can only return Lite. FullReport is also the fallback when an exception
            // is logged.
            try
            {
                //全查
                if (wheres == null && sorts == null)
                {
                    //导出不搜索时，所有数据
                    if (isExport)
                    {
                        return SelectCommandType.FullReport;
                    }
                    //导出搜索所有数据   搜索报表数据
                    return SelectCommandType.Default;
                }
                //列表搜索
                if (wheres != null)
                {
                    foreach (SqlWhere where in wheres)
                    {
                        if (where.Wheres != null)
                        {
                            return GetSelectCommandType(where.Wheres, null, isExport);
                        }
                    }
                }
                return SelectCommandType.Lite;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
                return SelectCommandType.FullReport;
            }
        }

        /// <summary>
        /// 按自定义排序方式设置排序规则
        /// </summary>
        /// <param name="sorts"></param>
        /// <param name="sortType"></param>
        private static void SortByCustomSortType(List<SqlSort> sorts, SortType sortType)
        {
            // Reassigning sorts here is local: the caller's list is not replaced, so when no sorts
            // are given only the Collate of the SourceLoadSorts entries changes. Every sort column
            // gets the same collation, and a SortType not listed in the switch leaves Collate as
            // it was.
            if (sorts == null || sorts.Count == 0)
            {
                sorts = SourceLoadSorts;
            }
            if (sorts != null && sorts.Count > 0)
            {
                for (int i = 0; i < sorts.Count(); i++)
                {
                    switch (sortType)
                    {
                        case SortType.None:
                            sorts[i].Collate = Collate.None;
                            break;
                        case SortType.Length:
                            sorts[i].Collate = Collate.Length;
                            break;
                        case SortType.Pinyin:
                            sorts[i].Collate = Collate.Pinyin;
                            break;
                    }
                }
            }
        }

        public static List<long> GridGetIndexByPost(int begin, int end)
        {
            // The range is inclusive like in LoadDataByPost and is read only when end is below the
            // count. Otherwise, or on an exception, the result is an empty list.
            try
            {
                List<long> list = new List<long>();
                if (BindingDataIndex != null && BindingDataIndex.GetCount() > end)
                {
                    list = BindingDataIndex[begin, end];
                    return list;
                }
                return list;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
                return new List<long>();
            }
        }

        public static void BindingDataClear()
        {
            try
            {
                // Full reset of the grid state: clears the pending reader task, the index, the
                // filter, the step counters and the display cache, then tells the grid to clear
                // and redraw.
                _realSrcollAddLocalInt = _initSrcollAddLocalInt;
                _updateBusy = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                _dicDisplayData.Clear();
                GridClearMateInfo?.Invoke();
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        public static PriceBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            // This method and ConvertToIndexData are handed to the BindingDataIndex constructor as
            // its converters.
            PriceBackupDataGridDicData data = new PriceBackupDataGridDicData();
            data.ConvertToDataGridDicData(dataGridIndex);
            return data;
        }

        public static PriceBackupDataGridIndexData<long> ConvertToIndexData(DBKey dbKey, long post, long parentid, long id)
        {
            // Passes the four arguments straight to the constructor in the same order.
            return new PriceBackupDataGridIndexData<long>(dbKey, post, parentid, id);
        }
        #endregion

        public static bool UpdateLocTime(DBKey key, string uuid, DateTime uTime)
        {
            // Sets both CreateTime and UpdateTime to uTime on every detail row whose Backupuuid
            // equals uuid, and returns whatever the inherited Update returns.
            return Update(key, new MKPriceBackupDetail { CreateTime = uTime, UpdateTime = uTime }, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Value = uuid }
            });
        }
    }
}
