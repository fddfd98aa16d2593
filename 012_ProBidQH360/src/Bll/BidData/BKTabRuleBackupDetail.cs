/*
 * Reads rule-backup detail rows for one backup UUID from SQLite and feeds them to a virtualized
 * data grid. The query helpers filter by backup UUID, and sometimes also by a set of keyword IDs,
 * then pass those conditions to the inherited GetList. The item-list builders also join keyword
 * data and attach a list of tab details to each row. For the grid, AsyncGetBindingDataIndex resets
 * the shared static state and queues a keyword-ID query on BindingDataTask; asyncDataReader then
 * streams the IDs into BindingDataIndex through setAsyncBindingCommand, which refreshes the UI at
 * growing intervals and signals completion. The grid then pulls pages through LoadDataByPost,
 * which loads full details for an index range and caches them so GetDisplayData can read them.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.Common;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Every member except the empty constructor is static, so the index, page cache, refresh
    /// threshold, flags and UI delegates are shared by the whole process and serve one bound grid
    /// at a time.
    /// </summary>
    public class BKTabRuleBackupDetail : BKTabRuleBackupDetailBase
    {

        #region 绑定规则页面数据的索引（所有列都有可能发生更改，所以需要多个索引


        /// <summary>
        /// 全选模式
        /// </summary>
        public static bool NeedSelectAll { get; set; }



        /// <summary>
        /// 任务管理类
        /// </summary>
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();

        /// <summary>
        /// 绑定数据
        /// </summary>
        public static bool BindingComplate = false;

        /// <summary>
        /// 总绑定计数
        /// </summary>
        private static int BindingDataTaskPostInitAmountStatic = BindingDataTaskPostInitAmount;

        /// <summary>
        /// 忙碌状态标识
        /// </summary>
        private static bool notBusystatic = false;

        /// <summary>
        /// 绑定数据刷新数量上限
        /// </summary>
        private static int BindingDataTaskPostAmount = 5000;

        /// <summary>
        /// 绑定数据初始数量阈值
        /// </summary>
        private static int BindingDataTaskPostInitAmount = 50;

        /// <summary>
        /// 绑定数据索引
        /// </summary>
        public static DataGridIndexHelper<long, TabBackupDataGridDicData, TabBackupDataGridIndexData<long>> BindingDataIndex
            = new DataGridIndexHelper<long, TabBackupDataGridDicData, TabBackupDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);
        /// <summary>
        /// 绑定数据缓存
        /// </summary>
        private static ConcurrentDictionary<long, MKTabRuleBackupDetailItem> gridDataCahce = new ConcurrentDictionary<long, MKTabRuleBackupDetailItem>();


        /// <summary>
        /// 绑定数据索引清除 异步操作
        /// </summary>
        public static object lockkey = MyTools.NewGuid();

        /// <summary>
        /// 客户端UI线程清除表格信息的方法
        /// </summary>
        public static Action GridClearMateInfo;

        /// <summary>
        /// 在绑定界面显示忙碌状态
        /// </summary>
        public static Action<bool> GridUpdateBusy;

        /// <summary>
        ///  客户端UI线程绑定表格数据方法    由datagridview.GetData()自动调用 异步调用
        /// </summary>
        public static Action GridUpdateData;
        /// <summary>
        /// 客户端UI线程绑定表格数据方法    由datagridview.GetData()自动调用 异步调用
        /// </summary>
        public static Action GridUpdateSrcoll;

        /// <summary>
        /// 客户端进行自动全选行为
        /// </summary>
        public static Action ToSelectAll;

        /// <summary>
        /// 选中行
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        /// <summary>
        ///  row list添加数据是重走绑定表格数据方法，因为原有的数据范围已经发生变化，重新计算
        /// </summary>
        public static bool NeedReload = false;

        /// <summary>
        /// 默认排序信息
        /// </summary>
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();

        /// <summary>
        /// 绑定数据的查询条件
        /// </summary>
        public static List<SqlWhere> SourceWheres = null;

        /// <summary>
        /// 自定义排序模式 不排序 , 按长度排序, 按拼音排序
        /// </summary>
        public static SortType CustomSortType = SortType.None;


        /// <summary>
        /// 根据备份UUID查询备份数据
        /// </summary>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetTabRuleDetailByBackupuuid(DBKey key, string uuid)
        {
            // Uses a single equality condition on Backupuuid with no sort; the inherited GetList
            // decides the row order and what comes back on an empty result.
            return GetList(key, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(), Search = SearchSign.等于, Value = uuid } });
        }

        /// <summary>
        /// 根据备份UUID和关键词ID查询备份数据
        /// </summary>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetTabRuleDetailByBackupuuidAndKeywords(DBKey key, string uuid, List<long> keywordids)
        {
            // The two conditions are joined with AND, giving the backup's rows whose KeywordID is
            // in keywordids. keywordids must not be null, because ToArray is called on it.
            return GetList(key, new List<SqlWhere>() {
                new SqlWhere() {
                    ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(),
                    Search =SearchSign.等于,
                    Value=uuid,
                    Connection=ConnectionSign.与
                },
                new SqlWhere() {
                    ColumnName = ColumnName.EKTabRuleBackupDetail.KeywordID.ToString(),
                    Search =SearchSign.In,
                    Value=keywordids.ToArray(),
                    Connection=ConnectionSign.与
                }

            });
        }

        /// <summary>
        /// 根据备份uuid查出备份数据  详细（实现关联表查询，在外部是无法实现的）
        /// </summary>
        /// <returns></returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<MKTabRuleBackupDetailItem> GetDetaillItemList(DBKey key, string backupuuid, SqlWhere where = null, SqlSort msort = null)
        {
            // The caller's optional condition goes first, and the backup UUID equality is appended
            // after it with AND.
            List<SqlWhere> wheres = new List<SqlWhere>();
            if (where != null) wheres.Add(where);
            wheres.Add(new SqlWhere() { ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(), Search = SearchSign.等于, Value = backupuuid, Connection = ConnectionSign.与 });



            // GetListJoinKeyword returns null when the query fails, so a failure and an empty
            // result both give an empty collection.
            List<MKTabRuleBackupDetail> list = GetListJoinKeyword(key, wheres);
            if (list == null || list.Count <= 0) return new ObservableCollection<MKTabRuleBackupDetailItem>();
            ObservableCollection<MKTabRuleBackupDetailItem> rlist = new ObservableCollection<MKTabRuleBackupDetailItem>();

            // Caches the tab list for each distinct Tabs value, so GetTabsByTabRelation runs once
            // per value rather than once per row.
            Dictionary<long, List<MKTabBackupDetail>> dictabs = new Dictionary<long, List<MKTabBackupDetail>>();
            int i = 0;
            // i advances only on a cache hit. On a miss, the else branch loads the tabs into
            // dictabs without incrementing, so the next pass revisits the same row and takes the
            // hit path. For example, rows with Tabs 7, 7, 9 cost two relation lookups and five
            // loop passes.
            while (i < list.Count)
            {
                if (dictabs.ContainsKey(list[i].Tabs))
                {
                    // Each row receives its own list built from item.Copy() results, so the
                    // visibility change below is applied to those copies and not to the cached
                    // objects.
                    List<MKTabBackupDetail> stab = new List<MKTabBackupDetail>();
                    if (dictabs[list[i].Tabs] != null && dictabs[list[i].Tabs].Count > 0)
                    {
                        foreach (MKTabBackupDetail item in dictabs[list[i].Tabs]) stab.Add(item.Copy());
                        // Tab names are visible only when the row has exactly one tab; with two or
                        // more tabs, all of them are collapsed. A null or empty cached list leaves
                        // stab empty and sets TabNum to 0.
                        foreach (MKTabBackupDetail item in stab) item.TabNameVisibility = stab.Count == 1 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    list[i].MTabs = stab;
                    list[i].TabNum = stab.Count;
                    i++;
                }
                else dictabs.Add(list[i].Tabs, BKTabRelationBackupDetail.GetTabsByTabRelation(key, backupuuid, list[i].Tabs));
            }
            // Projects each joined row into the grid item type. This overload copies no GroupName
            // or PlanName.
            foreach (MKTabRuleBackupDetail model in list)
            {
                MKTabRuleBackupDetailItem backupRule = new MKTabRuleBackupDetailItem
                {
                    Backupuuid = model.Backupuuid,
                    KeywordID = model.KeywordID,
                    Keyword = model.Keyword,
                    Tabs = model.Tabs,
                    MTabs = model.MTabs,
                    TabNum = model.TabNum,

                };
                rlist.Add(backupRule);
            }
            return rlist;
        }

        /// <summary>
        /// 根据备份uuid查出备份数据 简略
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="msort"></param>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
        {
            // Filters only on backup UUID equality. When no sort is given, the rows are ordered by
            // Keyword ascending.
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString();
            where.Value = backupuuid;
            where.Search = SearchSign.等于;



            if (msort == null)
            {
                msort = new SqlSort();
                msort.ColumnName = ColumnName.EKTabRuleBackupDetail.Keyword.ToString();
                msort.Order = Order.asc;
            }
            return GetList(key, new List<SqlWhere>() { where }, new List<SqlSort>() { msort });
        }
        /// <summary>
        /// 根据备份uuid和关键词uuids查出备份数据 简略
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="listKeywordIds"></param>
        /// <returns></returns>
        public static List<MKTabRuleBackupDetail> GetDetaillList(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            // Builds the same two AND conditions as GetTabRuleDetailByBackupuuidAndKeywords and
            // passes an explicit null sort list.
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString();
            where.Value = backupuuid;
            where.Search = SearchSign.等于;
            where.Connection = ConnectionSign.与;
            wheres.Add(where);

            where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.KeywordID.ToString();
            where.Value = listKeywordIds.ToArray();
            where.Search = SearchSign.In;
            where.Connection = ConnectionSign.与;
            wheres.Add(where);

            return GetList(key, wheres, null);
        }

        /// <summary>
        /// 根据备份uuid和关键词uuids查出备份数据 简略
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="listKeywordIds"></param>
        /// <returns></returns>
        public static Dictionary<long, MKTabRuleBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
        {

            // Always returns a dictionary, which is empty when the query fails or matches nothing.
            Dictionary<long, MKTabRuleBackupDetail> dic = new Dictionary<long, MKTabRuleBackupDetail>();
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString();
            where.Value = backupuuid;
            where.Search = SearchSign.等于;
            where.Connection = ConnectionSign.与;
            wheres.Add(where);

            where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.KeywordID.ToString();
            where.Value = listKeywordIds.ToArray();
            where.Search = SearchSign.In;
            where.Connection = ConnectionSign.与;
            wheres.Add(where);
            List<MKTabRuleBackupDetail> list = GetList(key, wheres, null);
            if (list != null && list.Count > 0)
            {
                foreach (MKTabRuleBackupDetail item in list)
                {
                    // The dictionary is keyed by KeywordID, so if several rows share a KeywordID,
                    // the last one returned replaces the earlier ones.
                    dic[item.KeywordID] = item;
                }
            }
            return dic;
        }

        /// <summary>
        /// 根据备份uuid，查询关键词ID
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        public static List<long> GetDetaill(DBKey key, string backupuuid)
        {
            List<long> ignoreGroupKeywordIds = new List<long>();
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString();
            where.Value = backupuuid;
            where.Search = SearchSign.等于;
            where.Connection = ConnectionSign.与;
            wheres.Add(where);
            // Passes a column list holding only KeywordID; only that field of each returned model
            // is read below.
            List<MKTabRuleBackupDetail> list = GetList(key, wheres, null, null, null, new ColumnName.EKTabRuleBackupDetail[] { ColumnName.EKTabRuleBackupDetail.KeywordID });
            if (list != null && list.Count > 0)
            {
                foreach (MKTabRuleBackupDetail item in list)
                {
                    // Keeps the order in which GetList returned the rows and keeps duplicate IDs.
                    ignoreGroupKeywordIds.Add(item.KeywordID);
                }
            }
            return ignoreGroupKeywordIds;
        }

        /// <summary>
        /// Runs the keyword-joined query through mDKTabRuleBackupDetail.Loadmodule. Any exception
        /// is logged and turned into null, and every caller in this class checks for that null.
        /// </summary>
        public static List<MKTabRuleBackupDetail> GetListJoinKeyword(DBKey key, List<SqlWhere> sqlWheres)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabRuleBackupDetail.Loadmodule(connection, sqlWheres);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("GetListJoinKeyword", ex);
                return null;
            }
        }



        /// <summary>
        /// 根据备份uuid查出备份数据  详细（实现关联表查询，在外部是无法实现的）
        /// </summary>
        /// <returns></returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKTabRuleBackupDetailItem> GetDetaillItemList(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            // The KeywordID condition carries the "k." alias so that it refers to the aliased
            // table in the joined query; the backup UUID condition is left unqualified.
            List<SqlWhere> wheres = new List<SqlWhere>() {
                new SqlWhere() {
                    ColumnName = ColumnName.EKTabRuleBackupDetail.Backupuuid.ToString(),
                    Search = SearchSign.等于,
                    Connection = ConnectionSign.与,
                    Value=backupuuid
                },
                new SqlWhere(){
                     ColumnName = "k." + ColumnName.EKTabRuleBackupDetail.KeywordID.ToString(),
                     Search =SearchSign.In,
                     Connection=ConnectionSign.与,
                     Value=listKeywordIds.ToArray(),
                }
        };
            // As in the public overload, a failed or empty query returns an empty list, never
            // null.
            List<MKTabRuleBackupDetail> list = GetListJoinKeyword(key, wheres);
            if (list == null || list.Count <= 0) return new List<MKTabRuleBackupDetailItem>();
            List<MKTabRuleBackupDetailItem> rlist = new List<MKTabRuleBackupDetailItem>();

            // Uses the same per-Tabs cache and revisit-on-miss loop as the public
            // GetDetaillItemList overload, with the same copying and visibility rules.
            Dictionary<long, List<MKTabBackupDetail>> dictabs = new Dictionary<long, List<MKTabBackupDetail>>();
            int i = 0;
            while (i < list.Count)
            {
                if (dictabs.ContainsKey(list[i].Tabs))
                {
                    List<MKTabBackupDetail> stab = new List<MKTabBackupDetail>();
                    if (dictabs[list[i].Tabs] != null && dictabs[list[i].Tabs].Count > 0)
                    {
                        foreach (MKTabBackupDetail item in dictabs[list[i].Tabs]) stab.Add(item.Copy());
                        foreach (MKTabBackupDetail item in stab) item.TabNameVisibility = stab.Count == 1 ? Visibility.Visible : Visibility.Collapsed;
                    }
                    list[i].MTabs = stab;
                    list[i].TabNum = stab.Count;
                    i++;
                }
                else dictabs.Add(list[i].Tabs, BKTabRelationBackupDetail.GetTabsByTabRelation(key, backupuuid, list[i].Tabs));
            }
            // Unlike the public overload, this one also copies GroupName and PlanName from the
            // joined row.
            foreach (MKTabRuleBackupDetail model in list)
            {
                MKTabRuleBackupDetailItem backupRule = new MKTabRuleBackupDetailItem
                {
                    Backupuuid = model.Backupuuid,
                    KeywordID = model.KeywordID,
                    Keyword = model.Keyword,
                    Tabs = model.Tabs,
                    MTabs = model.MTabs,
                    TabNum = model.TabNum,
                    GroupName = model.GroupName,
                    PlanName = model.PlanName
                };
                rlist.Add(backupRule);
            }
            return rlist;
        }


        /// <summary>
        /// Resets the refresh threshold to 50, turns the busy indicator off only if notBusystatic
        /// shows it was turned on, marks binding incomplete, empties the index and asks the UI to
        /// clear its grid info. It leaves gridDataCahce and SelectIndexDic untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ClearData()
        {
            try
            {
                BindingDataTaskPostInitAmountStatic = BindingDataTaskPostInitAmount;
                if (notBusystatic && GridUpdateBusy != null)
                {
                    GridUpdateBusy(false);
                }
                notBusystatic = false;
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
        /// Has two modes. With complete true, it ends the binding: resets the threshold, refreshes
        /// the scroll and data, and runs a pending select-all. With complete false and non-null
        /// data, it appends one index entry and sometimes refreshes the scroll.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void setAsyncBindingCommand(TabBackupDataGridIndexData<long> data, bool complete)
        {
            try
            {
                // The busy indicator is hidden on the first call after it was shown; the flag is
                // cleared only when the delegate exists to hide it.
                if (notBusystatic)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        notBusystatic = false;
                    }
                }
                BindingComplate = complete;
                if (BindingComplate)
                {
                    BindingDataTaskPostInitAmountStatic = BindingDataTaskPostInitAmount;
                    GridUpdateSrcoll?.Invoke();
                    GridUpdateData?.Invoke();
                    // NeedSelectAll is cleared before ToSelectAll runs, so each request produces
                    // one automatic select-all.
                    if (NeedSelectAll)
                    {
                        NeedSelectAll = false;
                        ToSelectAll?.Invoke();//刷新后自动全选
                    }
                    return;//绑定完成直接跳出
                }
                if (data != null)
                {
                    // The check uses the count before the append, against a threshold that starts
                    // at 50 and doubles. Refreshes fire at oldCount 50, 100, 200, 400, 800, 1600
                    // and 3200. At 3200 the doubled value 6400 is capped to 5000, so later
                    // refreshes fire at 5000, 10000 and so on. A count of 0 never triggers one.
                    int oldCount = BindingDataIndex.GetCount();
                    BindingDataIndex.AddLast(data);
                    //1 50 叠加模式刷新 最大值
                    if (oldCount != 0 && oldCount % BindingDataTaskPostInitAmountStatic == 0)
                    {
                        GridUpdateSrcoll?.Invoke();
                        // Compares against the fixed initial amount, so the full data refresh
                        // happens only at the first crossing (oldCount 50). Later crossings
                        // refresh only the scroll until completion refreshes both.
                        if (oldCount == BindingDataTaskPostInitAmount) GridUpdateData?.Invoke();               //滚动条跟随变化
                        BindingDataTaskPostInitAmountStatic *= 2;
                        if (BindingDataTaskPostInitAmountStatic >= BindingDataTaskPostAmount)
                        {
                            BindingDataTaskPostInitAmountStatic = BindingDataTaskPostAmount;
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// Runs for one queued query. Comparing model.Tag with getAsyncModel().Tag tells whether
        /// this task is still the latest request, and any mismatch makes it stop adding rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void asyncDataReader(object model_to)
        {
            var model = model_to as IAsyncBinding;

            // If the task is already stale, it returns before the try block, so the finally block
            // and its completion call never run for it.
            if (model.Tag != model.getAsyncModel().Tag) return;
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(model.GetKey());
                // GetDataReader hands the open reader to the callback, and all rows are consumed
                // inside that callback.
                mDKTabRuleBackupDetail.GetDataReader(connection, model.GetCommand(), DataReader =>
                {
                    if (DataReader == null || model.Tag != model.getAsyncModel().Tag) return;
                    try
                    {
                        if (model.Tag != model.getAsyncModel().Tag) return;

                        // The index is emptied here, once a reader is in hand. This also resets
                        // the refresh threshold to 50 before the first modulo check in
                        // setAsyncBindingCommand.
                        ClearData();
                        while (DataReader.Read())
                        {
                            // The tag is rechecked on every row, so a newer binding request stops
                            // this loop at the next row.
                            if (model.Tag != model.getAsyncModel().Tag)
                            {
                                break;
                            }
                            // The KeywordID value must unbox as long. Otherwise the exception is
                            // logged by the inner catch, reading stops, and the finally block
                            // still marks completion if this task is current.
                            long id = (long)DataReader["KeywordID"];
                            if (model.Tag != model.getAsyncModel().Tag)
                            {
                                break;
                            }

                            // The keyword ID goes in the second constructor argument, with -1 for
                            // the last two.
                            TabBackupDataGridIndexData<long> keydata = new TabBackupDataGridIndexData<long>(model.GetKey(), id, -1, -1);
                            setAsyncBindingCommand(keydata, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        BidQH360Log.Common.Print.Error("BindingDataTaskThread", ex);
                    }
                });

            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("BindingDataTaskThread", ex);
            }
            finally
            {
                // Completion runs in finally, so the busy indicator is hidden and the grid is
                // refreshed even after a read error, as long as this task is still current.
                try
                {
                    if (model.Tag == model.getAsyncModel().Tag)
                    {
                        //最后多个线程跑着会存在自动全选失败的情况，所以只允许当前线程到这里完成
                        setAsyncBindingCommand(null, true);
                    }
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("BindingDataTaskThread.complete", ex);
                }
            }
        }

        /// <summary>
        /// 绑定数据索引
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsyncGetBindingDataIndex(DBKey key, string backupuuid, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            try
            {

                // The lock serializes concurrent calls, so one request's state reset and task
                // registration cannot interleave with another's.
                lock (lockkey)
                {

                    SourceWheres = wheres;
                    BindingDataIndex.Clear();
                    GridClearMateInfo?.Invoke();
                    // notBusystatic is set only when the busy delegate exists, so ClearData and
                    // setAsyncBindingCommand hide the indicator only when it was actually shown.
                    if (GridUpdateBusy != null)
                    {
                        notBusystatic = true;
                        GridUpdateBusy(true);
                    }
                    // Applies the CustomSortType collation in place to the SqlSort objects before
                    // the command is built.
                    setAsyncBindingSorts(sorts, CustomSortType);


                    BindingDataIndex.Clear();
                    // A null DBKey or empty Key stops here after clearing, so no query is queued
                    // and the index stays empty.
                    if (key == null || string.IsNullOrEmpty(key.Key)) return;
                    var connection = ManagerConnection.GetSQLiteConnection(key);
                    ICommand cmd = mDKTabRuleBackupDetail.GetSelectBidKeyCommand(connection, SourceWheres, sorts, group);
                    List<string> types = new List<string>() { };
                    // Registers asyncDataReader as the reader callback on every call before the
                    // task is added.
                    BindingDataTask.DataReaderThread = asyncDataReader;

                    // Stores the backup UUID on the index; LoadDataByPost reads it back to load
                    // details for the same backup.
                    BindingDataIndex.AdditionalConditions = backupuuid;
                    // Queues the command. Rows reach BindingDataIndex later, through the
                    // asyncDataReader callback registered above.
                    BindingDataTask.AddTask(key, cmd, types);
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// Inserts addDatas at the front of the index, removes each deleted ID from the index and
        /// from the selection, then triggers one UI data refresh. deleteuuids must not be null,
        /// because it is iterated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindingDataAddDelete(DBKey key, List<TabBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            try
            {
                BindingDataIndex.AddFirst(addDatas);
                foreach (var item in deleteuuids)
                {
                    BindingDataIndex.Remove(item);
                    // The removed selection value is discarded; only the key's removal matters.
                    if (SelectIndexDic.ContainsKey(item))//删除的选中列表
                    {
                        int a = 0;
                        SelectIndexDic.TryRemove(item, out a);
                    }
                }
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新UI界面的数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindingDataUpdate(DBKey key)
        {
            // Only asks the UI to pull data again. An exception thrown by the UI delegate is
            // logged and not rethrown.
            try
            {
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标滚动条 客户端UI线程的数据接口 异步调用
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            // Serves one page of the grid. It maps the index range to keyword IDs, loads their
            // joined details, restores index order and caches the rows for GetDisplayData. It
            // returns an empty collection when anything is missing or fails.
            ObservableCollection<object> rlist = new ObservableCollection<object>();
            try
            {
                // Cleared on every call, so GetDisplayData only finds rows from the most recently
                // loaded page.
                gridDataCahce.Clear();

                Dictionary<long, int> dicpost = new Dictionary<long, int>();
                List<long> medianlist = new List<long>();
                // limit is inclusive. For start 100 and count 50, limit is 149, and rows are
                // loaded only if the index holds at least 150 entries; otherwise the result is
                // empty.
                int limit = start + count - 1;
                if (limit < BindingDataIndex.GetCount()) medianlist = BindingDataIndex[start, limit];
                // dicpost maps each keyword ID to its absolute grid position. A duplicate ID in
                // the range makes Add throw, which is logged and leaves the result empty.
                if (medianlist != null && medianlist.Count > 0)
                    for (int i = 0; i < medianlist.Count; i++) dicpost.Add(medianlist[i], start + i);
                else return new ObservableCollection<object>();

                if (BindingDataIndex.AdditionalConditions == null) return new ObservableCollection<object>();
                // The backup UUID must be the string stored by AsyncGetBindingDataIndex; any other
                // value gives an empty page.
                if (!(BindingDataIndex.AdditionalConditions is string backupuuid)) return new ObservableCollection<object>();

                //查详细
                List<MKTabRuleBackupDetailItem> list = new List<MKTabRuleBackupDetailItem>();
                // Uses the database key the index holds, not a key passed in.
                list = GetDetaillItemList(BindingDataIndex.indexKey, backupuuid, medianlist);
                if (list.Count > 0)
                {
                    // Reorders the rows to match index positions, since the query returns them in
                    // its own order. For example, IDs at positions 120 and 101 end up with the one
                    // at 101 first. An ID missing from dicpost keeps position -1 and sorts first.
                    list.Sort((up, down) =>
                    {
                        int postup = -1;
                        int postdown = postup;
                        int postleft = postup;
                        if (dicpost.TryGetValue(up.KeywordID, out postup)) postleft = postup;
                        if (dicpost.TryGetValue(down.KeywordID, out postup)) postdown = postup;
                        if (postleft > postdown) return 1;
                        else if (postleft < postdown) return -1;
                        else return 0;
                    });
                }




                //缓存
                foreach (MKTabRuleBackupDetailItem rr in list)
                {
                    // Caches each row by KeywordID so GetDisplayData returns the same object the
                    // grid shows.
                    gridDataCahce[rr.KeywordID] = rr;
                    rlist.Add(rr);
                }

            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
            return rlist;
        }

        /// <summary>
        /// 获取展示的数据(只在原数据模型中更改数据，不在UI界面更改数据)
        /// </summary>
        /// <param name="keyowrdid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MKTabRuleBackupDetailItem GetDisplayData(long keyowrdid)
        {
            // Returns null when the keyword ID is not on the most recently loaded page.
            if (gridDataCahce == null) return null;
            MKTabRuleBackupDetailItem model;
            if (gridDataCahce.TryGetValue(keyowrdid, out model)) return model;
            return null;
        }

        #endregion



        /// <summary>
        /// Returns Default when both lists are null, or FullReport if isDisplayDefaultErrorInfo is
        /// set. If a condition has a nested Wheres group, it recurses into the first such group
        /// with sos null. Because that recursion always passes a non-null list, any non-null whs,
        /// or a null whs with non-null sos, ends as Lite. An exception gives FullReport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SelectCommandType getsqliteType(List<SqlWhere> whs, List<SqlSort> sos = null, bool isDisplayDefaultErrorInfo = false)
        {
            try
            {
                if (whs == null && sos == null)
                {
                    if (isDisplayDefaultErrorInfo)
                    {
                        return SelectCommandType.FullReport;
                    }
                    return SelectCommandType.Default;
                }
                if (whs != null)
                {
                    foreach (SqlWhere item in whs)
                    {
                        if (item.Wheres != null)//记住有括号(内)的where
                        {
                            return getsqliteType(item.Wheres, null, isDisplayDefaultErrorInfo);//递归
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
        /// 设置绑定关键词时的排序方式
        /// </summary>
        /// <param name="sorts"></param>
        /// <param name="sortType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void setAsyncBindingSorts(List<SqlSort> sorts, SortType sortType)
        {
            // A null or empty sort list falls back to SourceLoadSorts, so those shared SqlSort
            // objects get the collation written into them.
            if (sorts == null || sorts.Count == 0)
            {
                sorts = SourceLoadSorts;
            }
            if (sorts != null && sorts.Count > 0)
            {
                for (int i = 0; i < sorts.Count(); i++)
                {
                    // None maps to NOCASE, Length to LENGTH and Pinyin to PINYIN; any other
                    // SortType leaves Collate as it was.
                    switch (sortType)
                    {
                        case SortType.None://默认按原排序
                            {
                                sorts[i].Collate = Collate.NOCASE;
                            }
                            break;
                        case SortType.Length:
                            {
                                sorts[i].Collate = Collate.LENGTH;
                            }
                            break;
                        case SortType.Pinyin:
                            {
                                sorts[i].Collate = Collate.PINYIN;
                            }
                            break;
                    }
                }
            }
        }

        #region 表格自定义数据绑定方法


        #region 索引数据转换

        /// <summary>
        /// Instances carry no state; every member used elsewhere is static.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BKTabRuleBackupDetail()
        {
        }

        /// <summary>
        /// 获取指定postData的数据
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<long> GridGetIndexByPost(int begin, int end)
        {
            // Reads BBidKeyword.BindingDataIndex, not this class's index. It returns the inclusive
            // range begin..end only when that index holds more than end entries, and an empty list
            // otherwise or on error.
            try
            {
                List<long> re = new List<long>();
                if (BBidKeyword.BindingDataIndex != null && BBidKeyword.BindingDataIndex.GetCount() > end)
                {
                    re = BBidKeyword.BindingDataIndex[begin, end];
                    return re;
                }
                return re;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
                return new List<long>() { };
            }
        }



        /// <summary>
        /// 清除关键词UUId绑定的一切数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindingDataClear()
        {
            // Performs a full reset, more than ClearData: it also clears queued tasks through
            // ClearTask, drops SourceWheres and the page cache, then asks the UI to clear and
            // re-pull, so the grid shows nothing.
            try
            {
                BindingDataTaskPostInitAmountStatic = BindingDataTaskPostInitAmount;
                notBusystatic = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                gridDataCahce.Clear();
                GridClearMateInfo?.Invoke();
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 转换为保存在绑定数据列表的字典类型的数据
        /// </summary>
        /// <param name="dataGridIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            // Passed as the dictionary converter to the BindingDataIndex constructor; it fills a
            // new entry from the index data through ConvertToDataGridDicData.
            TabBackupDataGridDicData re = new TabBackupDataGridDicData();
            re.ConvertToDataGridDicData(dataGridIndex);
            return re;
        }

        /// <summary>
        /// 转换为保存在绑定数据列表的索引数据（保存排序值，（需要修改的字段，该字段支持任何排序的情况，如果只用SQL数据库排序，该字段不需要））
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="post"></param>
        /// <param name="parentid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TabBackupDataGridIndexData<long> ConvertToIndexData(DBKey dbKey, long post, long parentid, long id)
        {
            // Passed as the index-entry factory to BindingDataIndex; it forwards its four
            // arguments to the constructor in the same order.
            return new TabBackupDataGridIndexData<long>(dbKey, post, parentid, id);
        }

        #endregion


        #endregion
    }
}
