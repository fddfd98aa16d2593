/*
 * Loads the keyword rows of one price backup from a SQLite store and feeds them to a WPF data grid
 * in two stages. AsyncGetBindingDataIndex builds a query and queues it on BindingDataTask, whose
 * reader callback DataReader streams keyword ids into the shared BindingDataIndex and refreshes
 * the grid through the static Action hooks as the count grows and once at the end. The grid then
 * pulls visible windows through LoadDataByPost, which fetches the full rows for that slice of ids,
 * puts them in index order and caches them for GetDisplayData. All of this state is static and
 * shared by every caller, and BindingDataClear resets it. The remaining methods are plain queries
 * on the backup detail table, filtered by backup uuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System.Data.Common;
using System.Windows;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Common;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using Pro.BidShenma.Model;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Adds backup-uuid queries and the static grid-loading state on top of the base table
    /// accessors, whose GetList and Update calls do the actual SQL work.
    /// </summary>
    public class BKPriceBackupDetail : BKPriceBackupDetailBase
    {
        /// <summary>
        /// 是否需要全选
        /// </summary>
        public static bool NeedSelectAll { get; set; } = false;
        /// <summary>
        /// DataGridView数据加载异步线程
        /// </summary>
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();
        /// <summary>
        /// DataGridView是否加载完成
        /// </summary>
        public static bool BindingComplate = false;
        /// <summary>
        /// Row count at which the scrollbar is next refreshed while ids stream in. It doubles after
        /// each refresh, up to CanShowMaxIndex, and GridInit, BindingDataClear and load completion
        /// set it back to CanShowDataCount.
        /// </summary>
        private static int SrcollBindIndex = CanShowDataCount;
        /// <summary>
        /// Upper bound for the refresh interval, so a long load still refreshes the scrollbar at
        /// least every 5000 rows.
        /// </summary>
        private static int CanShowMaxIndex = 5000;
        /// <summary>
        /// True while the busy overlay shown through GridUpdateBusy(true) has not yet been hidden
        /// again.
        /// </summary>
        private static bool IsBusy = false;
        /// <summary>
        /// Size of the first batch: when this many ids are indexed, the grid's data is refreshed
        /// once so the first rows appear before loading ends.
        /// </summary>
        private static int CanShowDataCount = 50;
        /// <summary>
        /// DataGridView要显示的索引数据
        /// </summary>
        public static DataGridIndexHelper<long, PriceBackupDataGridDicData, PriceBackupDataGridIndexData<long>> BindingDataIndex = new DataGridIndexHelper<long, PriceBackupDataGridDicData, PriceBackupDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);
        /// <summary>
        /// Holds only the rows of the most recent LoadDataByPost window, keyed by keyword id; each
        /// call clears it first.
        /// </summary>
        private static ConcurrentDictionary<long, MKPriceBackupDetail> ModelDictory = new ConcurrentDictionary<long, MKPriceBackupDetail>();
        /// <summary>
        /// DataGridView清理其他视图信息（批量操作面板等）
        /// </summary>
        public static  Action GridClearMateInfo;
        /// <summary>
        /// DataGridView更新是否显示加载界面
        /// </summary>
        public static Action<bool> GridUpdateBusy;
        /// <summary>
        /// DataGridView更新数据
        /// </summary>
        public static Action GridUpdateData;
        /// <summary>
        /// DataGridView更新滚动条大小
        /// </summary>
        public static Action GridUpdateSrcoll;
        /// <summary>
        /// 全局锁
        /// </summary>
        public static object lockkey = MyTools.NewGuid();
        /// <summary>
        /// 全选
        /// </summary>
        public static Action ToSelectAll;
        /// <summary>
        /// 工具全选索引记录
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();
        public static bool NeedReload = false;
        /// <summary>
        /// 保存加载时需要自动切换的排序
        /// </summary>
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();
        /// <summary>
        /// Filter of the current grid load. AsyncGetBindingDataIndex sets it and BindingDataClear
        /// sets it back to null.
        /// </summary>
        public static List<SqlWhere> SourceWheres = null;
        /// <summary>
        /// 自定义排序的关键词关系值
        /// </summary>
        public static Pro.BidShenma.Common.SortType CustomSortType = SortType.None;

        #region 获取单条数据

        /// <summary>
        /// 在对应价格表中获取对应关键词字典
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="listKeywordIds"></param>
        /// <returns></returns>
        public static Dictionary<long, MKPriceBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            // Stays empty when no row matches, so callers get an empty dictionary rather than
            // null.
            var dic=new Dictionary<long, MKPriceBackupDetail>();
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName=ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            sqlWhere.Value = backupuuid;
            sqlWhere.Search = SearchSign.Equal;
            sqlWhere.Connection = ConnectionSign.And;
            wheres.Add(sqlWhere);
            sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString();
            // The id list must not be null, because ToArray is called on it directly.
            sqlWhere.Value = listKeywordIds.ToArray();
            sqlWhere.Search = SearchSign.BetWeen;
            sqlWhere.Connection = ConnectionSign.And;
            wheres.Add(sqlWhere);
            var lst = BKPriceBackupDetailBase.GetList(key, wheres);
            if (lst != null && lst.Count > 0)
            {
                foreach (var item in lst)
                {
                    // If several rows share a keyword id, the last one read overwrites the earlier
                    // ones.
                    dic[item.KeywordID] = item;
                }
            }
            return dic;
        }

        /// <summary>
        /// 单纯的获取备份明细数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static List<MKPriceBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlLimit limit, SqlSort msort = null)
        {
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            sqlWhere.Value = backupuuid;
            sqlWhere.Search = SearchSign.Equal;
            // Without a caller sort, rows come back ordered by keyword text, ascending.
            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKPriceBackupDetail.Keyword.ToString();
                msort.Order = Pro.BidSqlite.Order.ASC;
            }
            // The limit is passed straight to GetList, so paging is done in the query and not in
            // memory.
            return BKPriceBackupDetailBase.GetList(key, new List<SqlWhere> { sqlWhere }, new List<SqlSort>() { msort }, null, limit);
        }

        /// <summary>
        /// 获取指定备份所有关键词
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="msort"></param>
        /// <returns></returns>
        public static List<MKPriceBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
        {
            //获取表备份明细数据
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            sqlWhere.Value = backupuuid;
            sqlWhere.Search = SearchSign.Equal;
            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKPriceBackupDetail.Keyword.ToString();
                msort.Order = Pro.BidSqlite.Order.ASC;
            }
            // Same filter and default sort as the paged overload, but with no limit, so every row
            // of the backup is returned.
            return BKPriceBackupDetailBase.GetList(key, new List<SqlWhere> { sqlWhere }, new List<SqlSort>() { msort });
        }

        public static bool UpdateLocTime(DBKey key, string uuid, DateTime uTime)
        {
            // Every row of the given backup gets the same value for both CreateTime and
            // UpdateTime; the result is whatever the base Update reports.
            return   BKPriceBackupDetailBase.Update(key, new MKPriceBackupDetail() {CreateTime = uTime,UpdateTime= uTime }, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                        Search = SearchSign.Equal,
                        Value = uuid

                    }
                });
           
        }

        /// <summary>
        /// 备份表数据回归
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        public static List<Int64> GetDetaill(DBKey key, string backupuuid)
        {
            List<Int64> lst = new List<long>();
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString();
            sqlWhere.Value = backupuuid;
            sqlWhere.Search = SearchSign.Equal;
            sqlWhere.Connection = ConnectionSign.And;
            wheres.Add(sqlWhere);
            // The last argument limits the selected column to KeywordID, because only the ids are
            // read back.
            var lstModels = BKPriceBackupDetailBase.GetList(key, wheres,null,null,null,ColumnName.EKPriceBackupDetail.KeywordID);
            if(lstModels!=null && lstModels.Count>0)
            {
                foreach(var item in lstModels)
                {
                    lst.Add(item.KeywordID);
                }
            }
            // An empty list, never null, when the backup has no rows.
            return lst;
        }


        /// <summary>
        /// Same filter as GetDetaillDic but returns the raw list; LoadDataByPost uses it to fetch
        /// one visible window.
        /// </summary>
        private static List<MKPriceBackupDetail> ExcuteDataTable(DBKey keyt, string backupuuid, List<long> listKeywordIds)
        {
            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EKPriceBackupDetail.Backupuuid.ToString(),
                    Search = SearchSign.Equal,
                    Connection = ConnectionSign.And,
                    Value = backupuuid
                },
                 new SqlWhere()
                {
                    ColumnName = ColumnName.EKPriceBackupDetail.KeywordID.ToString(),
                    Search = SearchSign.BetWeen,
                    Connection = ConnectionSign.And,
                    Value = listKeywordIds.ToArray()
                }
            };
               return BKPriceBackupDetailBase.GetList(keyt, wheres);
        }

        #endregion

        #region DataGridView数据异步加载相关方法

        /// <summary>
        /// WPF中DataGridView要求的数据初始化方法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GridInit()
        {
            try
            {
                // Sets the doubling threshold back so scrollbar refreshes start again at 50 rows.
                SrcollBindIndex = CanShowDataCount;
                // Hides an overlay that is still showing before the index is cleared for a fresh
                // read.
                if (IsBusy && GridUpdateBusy != null)
                {
                    GridUpdateBusy(false);
                }
                IsBusy = false;
                BindingComplate = false;
                // Runs inside the reader callback, so the old ids stay visible until the new query
                // has produced a reader.
                BindingDataIndex.Clear();
                GridClearMateInfo?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// WPF中DataGridView要求的索引数据更新方法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isover"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GridBindData(PriceBackupDataGridIndexData<long> data, bool isover)
        {
            try
            {
                // The first row that arrives hides the busy overlay. IsBusy is only cleared when
                // the hook exists to hide it.
                if (IsBusy)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        IsBusy = false;
                    }
                }
                BindingComplate = isover;
                // On completion the threshold is reset and the scrollbar, data and optional
                // select-all are refreshed one final time.
                if (BindingComplate)
                {
                    SrcollBindIndex = CanShowDataCount;
                    GridUpdateSrcoll?.Invoke();
                    GridUpdateData?.Invoke();
                    if (NeedSelectAll) ToSelectAll?.Invoke();
                }
                else if (data != null)
                {
                    // preCount is the count before this id is added. With threshold 50, refreshes
                    // fire at preCount 50, 100, 200, 400, 800, 1600 and 3200; the threshold then
                    // caps at 5000, so they continue at 5000, 10000 and so on.
                    var preCount = BindingDataIndex.GetCount();
                    BindingDataIndex.AddLast(data);
                    if (preCount != 0 && (preCount) % SrcollBindIndex == 0)
                    {
                        GridUpdateSrcoll?.Invoke();
                        // Only at the first threshold (50) is the visible data refreshed as well;
                        // after that only the scrollbar grows.
                        if (preCount == CanShowDataCount) GridUpdateData?.Invoke();
                        SrcollBindIndex *= 2;
                        if (SrcollBindIndex >= CanShowMaxIndex)
                        {
                            SrcollBindIndex = CanShowMaxIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }

        }

        private static void DataReader(object model)
        {
            var m = model as DBModel;
            // A Tag that no longer equals DbModelTag marks a superseded load, so stale work stops
            // here and again at every later check.
            if (m.Tag != m.DbModelTag) return;
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(m.indexKey);
                BKPriceBackupDetailBase.mDKPriceBackupDetail.GetDataReader(connection, m.Command, new DBDataReaderCallBack((DataReader) => {
                    if (DataReader == null) return;
                    if (m.Tag != m.DbModelTag) return;
                    try
                    {
                        // Each id becomes an index entry with parent and id set to -1; the rows
                        // themselves are fetched later per window.
                        GridInit();
                        while (DataReader.Read())
                        {
                            // Checked before and after the column read so that a newer load can
                            // interrupt a long stream between rows.
                            if (m.Tag != m.DbModelTag) { break; }
                            var post = (long)DataReader[ColumnName.EKPriceBackupDetail.KeywordID.ToString()];
                            if (m.Tag != m.DbModelTag) { break; }
                            var data = new PriceBackupDataGridIndexData<long>(m.indexKey, post, -1, -1);
                            GridBindData(data, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.BidShenmaLog.Common.Print.Error("DataReader闭包执行发生异常", ex);
                    }

                }));
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("PriceBackupDetail.DataReader函数仅发生异常", ex);
            }
            finally
            {
                try
                {
                    // Completion is signalled only if this load is still current, so a superseded
                    // reader cannot mark the newer load finished.
                    if (m.Tag == m.DbModelTag)
                    {
                        GridBindData(null, true); //标记数据加载完成
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaLog.Common.Print.Error("PriceBackupDetail.DataReader函数执行完毕发生异常", ex);
                }
            }
        }

        /// <summary>
        /// 异步获取DataGridView需要的引索数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AsyncGetBindingDataIndex(DBKey key, string backupuuid, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            try
            {
                lock (lockkey)
                {
                    // The whole setup runs under lockkey so that two concurrent calls cannot
                    // interleave clearing the index and queuing tasks.
                    SourceWheres = wheres;
                    BindingDataIndex.Clear();
                    GridClearMateInfo?.Invoke();
                    if (GridUpdateBusy != null)
                    {
                        // The overlay is shown only when a handler exists; GridBindData and
                        // GridInit hide it again.
                        IsBusy = true;
                        GridUpdateBusy(true);
                    }
                    // Sets the collation on the given sorts in place, or on SourceLoadSorts when
                    // none are given, before they are turned into SQL.
                    SetCurrentCustomSort(sorts, CustomSortType);//设置自动切换的排序真实类型
                    BindingDataIndex.Clear();
                    // An empty key returns after the index has already been cleared, so the grid
                    // ends up empty.
                    if (key == null || String.IsNullOrEmpty(key.Key)) return;
                    DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                    var sql = BKPriceBackupDetailBase.mDKPriceBackupDetail.GetSelectBidKeyCommand(connection, SourceWheres, sorts, group);
                    List<string> sqlnums = new List<string>();
                    // The reader callback has to be set before AddTask, since the task calls it
                    // with the query model.
                    BindingDataTask.DataReaderThread = DataReader;
                    // LoadDataByPost reads the backup uuid back from here, so it must be set
                    // before the grid asks for rows.
                    BindingDataIndex.AdditionalConditions = backupuuid;
                    BindingDataTask.AddTask(key, sql, sqlnums);
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        ///  创建或者设置索引数据
        /// </summary>
        /// <param name="addDatas"></param>
        /// <param name="deleteuuids"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void BindingDataAddDelete(DBKey key, List<PriceBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            try
            {
                // New entries are placed at the front of the index; deleted ids are then removed
                // from both the index and the select-all record.
                BindingDataIndex.AddFirst(addDatas);
                foreach (var uuid in deleteuuids)
                {
                    BindingDataIndex.Remove(uuid);
                    if (SelectIndexDic.ContainsKey(uuid))
                    {
                        int num = 0;
                        SelectIndexDic.TryRemove(uuid, out num);
                    }
                }
                // Refreshes the grid once after all additions and removals, not once per id.
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// DataGridView索引数据更新
        /// </summary>
        /// <param name="key"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void BindingDataUpdate(DBKey key)
        {
           try
            {
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定DataGridView图形数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            ObservableCollection<object> GridList = new ObservableCollection<object>();
            try
            {
                #region 数据获取
                // The cache is emptied first, so GetDisplayData only ever serves the window being
                // returned.
                ModelDictory.Clear();
                var dicpost = new Dictionary<long, int>();
                List<long> lstKeyids = new List<long>();
                // PostEnd is inclusive: start 100 with count 50 gives 149. A window that reaches
                // past the last index (for example 149 when only 120 ids exist) yields an empty
                // collection.
                int PostEnd = start + count - 1;
                if (PostEnd < BindingDataIndex.GetCount()) lstKeyids = BindingDataIndex[start, PostEnd];
                if (lstKeyids != null && lstKeyids.Count > 0)
                {
                    // Maps each keyword id to its absolute row position, so that database rows can
                    // be put back into index order.
                    for (int i = 0; i < lstKeyids.Count; i++) dicpost.Add(lstKeyids[i], start + i);
                }
                else return new ObservableCollection<object>();
                // Without a backup uuid set by AsyncGetBindingDataIndex there is nothing to filter
                // on, so an empty collection is returned.
                if (BindingDataIndex.AdditionalConditions == null || (!(BindingDataIndex.AdditionalConditions is string))) return new ObservableCollection<object>();
                string uuid = BindingDataIndex.AdditionalConditions as string;
                var DataList=new List<MKPriceBackupDetail>();
                DataList = ExcuteDataTable(BindingDataIndex.indexKey, uuid, lstKeyids);
                if (DataList.Count > 0)
                {
                    // The database does not return rows in index order. Rows are sorted by their
                    // mapped position, and a row whose id is not in the map gets -1 and sorts
                    // first.
                    Comparison<MKPriceBackupDetail> compare = delegate (MKPriceBackupDetail xm, MKPriceBackupDetail ym)
                    {
                        var xpost = -1;
                        var ypost = -1;
                        int post;
                        if (dicpost.TryGetValue(xm.KeywordID, out post)) xpost = post;
                        if (dicpost.TryGetValue(ym.KeywordID, out post)) ypost = post;
                        if (xpost > ypost) return 1;
                        else if (xpost < ypost) return -1;
                        else return 0;
                    };
                    DataList.Sort(compare);
                }
                foreach (var model in DataList)
                {
                    // Fills the page cache in the same pass that builds the collection handed to
                    // the grid.
                    ModelDictory[model.KeywordID] = model;
                    GridList.Add(model);
                }
                #endregion
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
            return GridList;
        }

        /// <summary>
        /// 从缓存中获取一个需要显示在UI上的数据
        /// </summary>
        /// <param name="keyowrdid"></param>
        /// <returns></returns>
        public static MKPriceBackupDetail GetDisplayData(long keyowrdid)
        {
            if (ModelDictory == null) return null;
            MKPriceBackupDetail mode = null;
            // Returns null for any id outside the last loaded window.
            if (ModelDictory.TryGetValue(keyowrdid, out mode)) return mode;
            return null;
        }

        /// <summary>
        /// 获取Where条件是否仅与Lite字段有关
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <returns></returns>
        private static SelectCommandType GetBudgetSelectCommandType(List<SqlWhere> wheres, List<SqlSort> sorts, bool isFullReport)
        {
            try
            {
                // With no filter and no sort, the flag chooses between FullReport and Default.
                if(wheres==null && sorts == null)
                {
                    if (isFullReport)
                    {
                        return SelectCommandType.FullReport;
                    }
                    return SelectCommandType.Default;
                }
                if (wheres != null)
                {
                    // The first condition that has nested Wheres decides the result by recursing
                    // into that group with sorts set to null; later conditions are not looked at.
                    foreach (var sqlwhere in wheres)
                    {
                        if (sqlwhere.Wheres!=null)
                        {
                            return GetBudgetSelectCommandType(sqlwhere.Wheres,null, isFullReport);
                        }
                    }
                }
                // Any non-null filter without nested groups, or any sort, gives Lite.
                return SelectCommandType.Lite;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
                // On an error the method falls back to FullReport.
                return SelectCommandType.FullReport;
            }
        }

        /// <summary>
        /// 设置自定义关系值的排序类型
        /// </summary>
        /// <param name="sorts"></param>
        /// <param name="sortType"></param>
        private static void SetCurrentCustomSort(List<SqlSort> sorts, Pro.BidShenma.Common.SortType sortType)
        {
            if(sorts==null || sorts.Count==0)
            {
                // This reassignment is local: when the caller passes no sorts, the collation is
                // written to SourceLoadSorts, and the caller's list stays empty.
                sorts = SourceLoadSorts;
            }
            if (sorts != null && sorts.Count > 0)
            {
                for (int i = 0; i < sorts.Count(); i++)
                {
                    // Only None, Length and Pinyin change the collation; any other SortType leaves
                    // each sort's Collate as it was.
                    switch (sortType)
                    {
                        case BidShenma.Common.SortType.None: sorts[i].Collate = Collate.UNSPECIFIED; break;
                        case BidShenma.Common.SortType.Length: sorts[i].Collate = Collate.LENGTH; break;
                        case BidShenma.Common.SortType.Pinyin: sorts[i].Collate = Collate.PINYIN; break;
                    }
                }
            }
        }

        /// <summary>
        /// 接口
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<long> GridGetIndexByPost(int begin,int end)
        {
            try
            {
                List<long> lstIndex = new List<long>();
                // A slice is returned only when end is a valid index. Otherwise, or on error, the
                // result is an empty list, never null.
                if (BKPriceBackupDetail.BindingDataIndex != null && BKPriceBackupDetail.BindingDataIndex.GetCount() > end)
                {
                    lstIndex = BKPriceBackupDetail.BindingDataIndex[begin, end];
                    return lstIndex;
                }
                else
                {
                    return lstIndex;
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// 清理DataGridView绑定数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void BindingDataClear()
        {
            try
            {
                // Resets the counters, queued tasks, filter, index and page cache before notifying
                // the grid, so the redraw sees empty data.
                SrcollBindIndex = CanShowDataCount;
                IsBusy = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                ModelDictory.Clear();
                GridClearMateInfo?.Invoke();
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 解析DataGridView加载的索引数据为字典数据
        /// </summary>
        /// <param name="dataGridIndex"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PriceBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            // Factory passed to BindingDataIndex, which converts an index entry into its
            // dictionary form.
            var dic = new PriceBackupDataGridDicData();
            dic.ConvertToDataGridDicData(dataGridIndex);
            return dic;
        }

        /// <summary>
        /// 实例化DataGridView加载的索引数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="post"></param>
        /// <param name="parentid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PriceBackupDataGridIndexData<long> ConvertToIndexData(DBKey dbKey, long post, long parentid, long id)
        {
            // Factory passed to BindingDataIndex; DataReader sets parentid and id to -1 when it
            // creates entries.
            return new PriceBackupDataGridIndexData<long>(dbKey, post, parentid, id);
        }

        #endregion
    }
}
