/*
 * Loads Sogou bid keywords from a SQLite database and feeds them to a virtual grid in pages. The
 * query helpers build SqlWhere filters on KeywordID, plan or group and pass them to mDBidKeyword
 * or the inherited GetList. For the grid, AsyncGetBindingDataIndex records the filter, picks a
 * plain or report query and queues it on BindingDataTask, which calls TaskRead with keyword ids
 * that accumulate in BindingDataIndex. LoadDataByPost then turns a range of those ids into views
 * in index order and caches them for GetDisplayData. All of this state is static, and the UI
 * learns of changes only through the four Action callbacks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using Pro.Bidding.ImportExport;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using static Pro.BidSogou.Enum.SogouEnum;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Common;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;

namespace Pro.BidSogou.Bll.BidData {
    public partial class BBidKeyword : BBidKeywordBase {
        /// <summary>
        /// Shared asynchronous loader; AsyncGetBindingDataIndex attaches TaskRead and TaskClear to
        /// it before queuing each query, and BindingDataClear clears its tasks.
        /// </summary>
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();
        /// <summary>
        /// Set from the complete flag that TaskRead receives, so it stays false until the loader
        /// reports the end of a query.
        /// </summary>
        public static bool BindingComplate = false;
        //每次更新显示的个数
        private static int mGridUpdateDisplayCount = mGridUpdateDisplayCountMin;
        /// <summary>
        /// True from the moment AsyncGetBindingDataIndex signals busy until the first TaskRead call
        /// signals not busy. It is only set when a GridUpdateBusy handler exists.
        /// </summary>
        private static bool mGridBusy = false;
        //正式加载时数据暂时隐藏时最大加载的值
        private static int mGridUpdateDisplayCountMax = 5000;
        //首次加载的初始值
        private static int mGridUpdateDisplayCountMin = 50;
        /// <summary>
        /// Ordered keyword ids for every grid row. Grid positions map to ids here, and
        /// LoadDataByPost and GridGetIndexByPost read slices of it by position.
        /// </summary>
        public static DataGridIndexHelper<long> BindingDataIndex = new DataGridIndexHelper<long>();
        /// <summary>
        /// Views of the page last loaded by LoadDataByPost, keyed by KeywordID. It is emptied at
        /// the start of every page load, so GetDisplayData can only find rows of the latest page.
        /// </summary>
        private static ConcurrentDictionary<long, MBidKeywordView> mCacheDictionary = new ConcurrentDictionary<long, MBidKeywordView>();
        /// <summary>
        /// Used as the monitor in AsyncGetBindingDataIndex, so two loads cannot reset the index and
        /// queue tasks at the same time.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();

        //清空数据回调
        public static Action GridClearMateInfo;
        //更新状态回调
        public static Action<bool> GridUpdateBusy;
        //更新数据回调
        public static Action GridUpdateData;
        //更新滚动条回调
        public static Action GridUpdateSrcoll;

        /// <summary>
        /// Keyword id to int map that BindingDataAddDelete trims when keywords are deleted, so it
        /// holds no entries for removed rows.
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();

        public static bool NeedReload = false;
        public static bool IsShowReport = false;

        /// <summary>
        /// Fallback sort list that ProcessingSorts gives a collation to when a load is started
        /// without its own sorts.
        /// </summary>
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();
        /// <summary>
        /// Filter of the most recent grid load, kept so later code can reuse the exact conditions;
        /// BindingDataClear resets it to null.
        /// </summary>
        public static List<SqlWhere> SourceWheres = null;

        /// <summary>
        /// Chooses the collation ProcessingSorts assigns: None gives NoCase, Length gives Length,
        /// Pinyin gives Pinyin.
        /// </summary>
        public static SortType CustomSortType = SortType.None;
        /// <summary>
        /// A sort or filter on any of these columns makes CheckWhereOrSortHasReport choose the full
        /// report query instead of the lighter keyword query.
        /// </summary>
        private static List<string> ReportColumnNames = new List<string> {
            EBidKeyword.UpCounts.ToString(),
            EBidKeyword.DownCounts.ToString(), EBidKeyword.MobilePrice.ToString(),
            EBidKeyword.Rank.ToString(), EBidKeyword.Pricereason.ToString(),
            EBidKeyword.Planname.ToString()
        };

        #region 基础功能

        /// <summary>
        /// One In filter on KeywordID holds all the given ids; the optional columns narrow what the
        /// inherited GetList reads.
        /// </summary>
        public static List<MBidKeyword> GetList(DBKey dbKey, List<long> keywordIds,
            params EBidKeyword[] columns) {
            var wheres = new List<SqlWhere>() { new SqlWhere(){
                Connection = ConnectionSign.And,
                ColumnName = EBidKeyword.KeywordID.ToString(),
                Search = SearchSign.In,
                Value = keywordIds.ToArray()
            }};
            return GetList(dbKey, wheres, null, null, null, columns);
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static List<MBidExport> GetExportList(DBKey key, List<long> keywordids) {
            try {
                // Aliases l and r assume the export query joins the keyword table as l and the
                // rules table as r; the second condition drops rows whose rule Device is -1. Any
                // exception is logged and null is returned.
                var wheres = new List<SqlWhere>() { new SqlWhere(){TableName = "l",
                    Connection = ConnectionSign.And,
                    ColumnName = EBidKeyword.KeywordID.ToString(),
                    Search = SearchSign.In,
                    Value = keywordids.ToArray()
                },
                    new SqlWhere(){TableName = "r" ,
                        Connection = ConnectionSign.And,
                        ColumnName = EBidKeywordRules.Device.ToString(),
                        Search = SearchSign.NoEqual ,
                        Value = -1
                    }};
                var conn = ManagerConnection.GetSQLiteConnection(key);
                var list = mDBidKeyword.GetExportList(conn, wheres, null, null, null);
                return list;
            } catch (Exception ex) {
                DBSqliteLog.BLL.Print.Error("BBidKeyword.GetConvertList Error", ex);
                return null;
            }
        }

        /// <summary>
        /// 要判断结果数量，当大于1000时，终止sql执行
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static bool GetGroupCount(DBKey key, List<long> keywordids) {
            // Returns true only when every given keyword lies in one ad group: grouping by GroupID
            // must yield exactly one row. More than 1000 ids return false without a query, and
            // errors also return false.
            try {
                if (keywordids.Count > 1000) {
                    return false;
                }
                List<SqlWhere> wheres = new List<SqlWhere>() { new SqlWhere(){
                        Connection = ConnectionSign.And,
                        ColumnName = EBidKeyword.KeywordID.ToString(),
                        Search = SearchSign.In,
                        Value = keywordids.ToArray()
                    }};
                SqlGroup groupwhere = new SqlGroup {
                    ColumnName = new string[] { EBidKeyword.GroupID.ToString() }
                };
                var conn = ManagerConnection.GetSQLiteConnection(key);
                var list = mDBidKeyword.GetList(conn, wheres, null, groupwhere, null, new EBidKeyword[1]);
                if (list != null && list.Count > 0) {
                    if (list.Count == 1) {
                        return true;
                    }
                }
                return false;

            } catch (Exception ex) {
                DBSqliteLog.BLL.Print.Error("GetGroupCount Error", ex);
                return false;
            }
        }

        /// <summary>
        /// Same single-row GROUP BY test as GetGroupCount but on PlanID, so true means every
        /// keyword lies in one plan. This method has no cap on the number of ids.
        /// </summary>
        public static bool GetPlanCount(DBKey key, List<long> keywordids) {
            try {
                List<SqlWhere> wheres = new List<SqlWhere>() { new SqlWhere(){
                        Connection = ConnectionSign.And,
                        ColumnName = EBidKeyword.KeywordID.ToString(),
                        Search = SearchSign.In,
                        Value = keywordids.ToArray()
                    }};
                SqlGroup groupwhere = new SqlGroup {
                    ColumnName = new string[] { EBidKeyword.PlanID.ToString() }
                };
                var conn = ManagerConnection.GetSQLiteConnection(key);
                var list = mDBidKeyword.GetList(conn, wheres, null, groupwhere, null, new EBidKeyword[1]);
                if (list != null && list.Count > 0) {
                    if (list.Count == 1) {
                        return true;
                    }
                }
                return false;

            } catch (Exception ex) {
                DBSqliteLog.BLL.Print.Error("GetPlanCount Error", ex);
                return false;
            }
        }

        /// <summary>
        /// Looks up a single keyword by id; an empty or null result gives null, otherwise the first
        /// row.
        /// </summary>
        public static MBidKeyword GetMKeyword(DBKey dbKey, long keywordId,
            params EBidKeyword[] columns) {
            var wheres = new List<SqlWhere>() { new SqlWhere(){
                Connection = ConnectionSign.And,
                ColumnName = EBidKeyword.KeywordID.ToString(),
                Search = SearchSign.Equal,
                Value = keywordId
            }};
            var list = GetList(dbKey, wheres, null, null, null, columns);
            if (list == null || list.Count <= 0)
                return null;

            return list[0];
        }

        /// <summary>
        /// Matches the keyword text exactly inside the given plan and group, all three conditions
        /// joined with And, and returns the first match or null.
        /// </summary>
        internal static MBidKeyword GetKeywordByParent(DBKey dbKey, GroupParent parent,//获取较关键词
            string keyword) {
            SqlWhere whereplan = new SqlWhere();
            whereplan.ColumnName = EBidKeyword.PlanID.ToString();
            whereplan.Connection = ConnectionSign.And;
            whereplan.Search = SearchSign.Equal;
            whereplan.Value = parent.PlanId;

            SqlWhere wheregroup = new SqlWhere();
            wheregroup.ColumnName = EBidKeyword.GroupID.ToString();
            wheregroup.Connection = ConnectionSign.And;
            wheregroup.Search = SearchSign.Equal;
            wheregroup.Value = parent.GroupId;

            SqlWhere wherekey = new SqlWhere();
            wherekey.ColumnName = EBidKeyword.Keyword.ToString();
            wherekey.Connection = ConnectionSign.And;
            wherekey.Search = SearchSign.Equal;
            wherekey.Value = keyword;

            List<SqlWhere> wheres = new List<SqlWhere> {
                        whereplan,wheregroup,wherekey
                    };

            var list = GetList(dbKey, wheres);
            if (list.Count > 0)
                return list[0];
            return null;
        }

        /// <summary>
        /// 获取关键词，并将其关联的信息直接获取出来
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="keywordIds"></param>
        /// <returns></returns>
        public static List<MBidKeywordView> GetKeywordViewList(DBKey dbKey, List<long> keywordIds) {
            // A null key or id list gives an empty list rather than null, so LoadDataByPost can
            // sort and iterate the result without checks.
            if (dbKey == null || keywordIds == null)
                return new List<MBidKeywordView>();
            var wheres = new List<SqlWhere>();

            wheres.Add(new SqlWhere {
                TableName = "l",
                Connection = ConnectionSign.And,
                ColumnName = EBidKeyword.KeywordID.ToString(),
                Search = SearchSign.In,
                Value = keywordIds.ToArray()
            });
            return mDBidKeyword.GetBidKeywordViews(dbKey, wheres, null, null, null, DBidKeyword.BidAllColumns());
        }

        #endregion

        #region 数据异步加载后将数据显示的Grid中

        /// <summary>
        /// Called by BindingDataTask to start a fresh load: resets the paging threshold to 50,
        /// clears busy and complete flags and the index, then lets the grid drop its rows.
        /// </summary>
        private static void TaskClear() {
            try {
                mGridUpdateDisplayCount = mGridUpdateDisplayCountMin;
                mGridBusy = false;
                BindingComplate = false;
                BindingDataIndex.Clear();
                if (GridClearMateInfo != null) {
                    GridClearMateInfo();
                }
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// Callback for each id the loader returns. Ids are appended to BindingDataIndex, and at
        /// growing thresholds the grid is told to resize its scrollbar. Only the first threshold
        /// also redraws rows.
        /// </summary>
        private static void TaskRead(DataGridIndexData<long> data, bool complete) {
            try {
                //首次加载过程中，将数据下载状态设置为busy

                if (mGridBusy) {
                    // The first result of a load ends the busy state the grid entered in
                    // AsyncGetBindingDataIndex.
                    if (GridUpdateBusy != null) {
                        GridUpdateBusy(false);
                        mGridBusy = false;
                    }
                }
                //若数据加载完成，则直接将全部加载数据放到数据显示，
                BindingComplate = complete;
                // On completion the grid refreshes its scrollbar and rows once. The threshold
                // resets to 50, and any data passed with complete set is not added to the index.
                if (BindingComplate) {
                    mGridUpdateDisplayCount = mGridUpdateDisplayCountMin;
                    if (GridUpdateSrcoll != null) {
                        GridUpdateSrcoll();
                    }
                    if (GridUpdateData != null) {
                        GridUpdateData();
                    }
                    return;
                }
                if (data != null) {
                    var count = BindingDataIndex.GetCount();
                    //将数据缓存
                    BindingDataIndex.AddLast(data);
                    // count is the size before this append. Starting from 50: at 50 the scrollbar
                    // and rows update and the threshold becomes 100. At 100 only the scrollbar
                    // updates (threshold 200), then 200, 400, 800, 1600 and 3200. At 3200 the
                    // threshold would be 6400, so it is capped at 5000. After that every multiple
                    // of 5000 triggers a scrollbar update.
                    if (count != 0 && count % mGridUpdateDisplayCount == 0) {
                        if (GridUpdateSrcoll != null) {
                            GridUpdateSrcoll();
                        }
                        //首次加载后显示数据，之后为了体验，改为先下载数据，无须显示
                        if (count == mGridUpdateDisplayCountMin) {
                            if (GridUpdateData != null) {
                                GridUpdateData();
                            }
                        }
                        mGridUpdateDisplayCount = mGridUpdateDisplayCount * 2;
                        if (mGridUpdateDisplayCount >= mGridUpdateDisplayCountMax) {
                            mGridUpdateDisplayCount = mGridUpdateDisplayCountMax;
                        }
                    }
                }
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds and runs the group price-ratio update through mDBidKeyword. A non-positive group
        /// id or null key throws inside the try, so it is logged and false is returned like any
        /// other failure.
        /// </summary>
        public static bool UpdateGroupPriceRatio(DBKey dBKey, long groupid, double priceRatio,
            PriceRatioType ratioType) {
            try {
                if (groupid <= 0 || dBKey == null)
                    throw new Exception("入参有误");

                var conn = ManagerConnection.GetSQLiteConnection(dBKey);
                var cmd = mDBidKeyword.GetUpdateGroupPriceRatioCommand(conn, groupid, priceRatio, ratioType);
                return mDBidKeyword.SynchroExec(conn, cmd);
            } catch (Exception ex) {
                DBSqliteLog.BLL.Print.Error("BBidKeyword.UpdatePlanPriceRatio Error", ex);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as UpdateGroupPriceRatio but scoped to a plan id; bad input or a failed
        /// command gives false after logging.
        /// </summary>
        public static bool UpdatePlanPriceRatio(DBKey dbKey, long planid, double priceRatio,
            PriceRatioType ratioType) {
            try {
                if (planid <= 0 || dbKey == null)
                    throw new Exception("入参有误");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDBidKeyword.GetUpdatePlanPriceRatioCommand(conn, planid, priceRatio, ratioType);
                return mDBidKeyword.SynchroExec(conn, cmd);
            } catch (Exception ex) {
                DBSqliteLog.BLL.Print.Error("BBidKeyword.UpdatePlanPriceRatio Error", ex);
                return false;
            }
        }

        /// <summary>
        /// 数据异步加载，并将数据保存到BindingDataIndex
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        public static void AsyncGetBindingDataIndex(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts) {
            try {
                // The whole reset-and-queue sequence runs under lockkey, so a second load cannot
                // interleave with the clearing of the index or the swap of task callbacks.
                lock (lockkey) {
                    //记录加载数据时的Where条件，因为搜索不生效时，保存到本地会不准备
                    SourceWheres = wheres;

                    BindingDataIndex.Clear();
                    if (GridClearMateInfo != null) {
                        GridClearMateInfo();
                    }
                    if (GridUpdateBusy != null) {
                        mGridBusy = true;
                        GridUpdateBusy(true);
                    }
                    // Sets the collation on the sort objects in place before the query command is
                    // built from them.
                    ProcessingSorts(sorts, CustomSortType);
                    BindingDataIndex.Clear();
                    // By this point the index is empty and the grid has been told to clear, so an
                    // empty key leaves an empty grid with no task queued.
                    if (key == null || string.IsNullOrEmpty(key.Key)) {
                        return;
                    }

                    var conn = ManagerConnection.GetSQLiteConnection(key);
                    ICommand cmd = null;
                    // Default and Lite both use the plain keyword select; only FullReport uses the
                    // report query. Example: sorting by Rank returns FullReport, so the report
                    // command is built.
                    switch (CheckWhereOrSortHasReport(SourceWheres, sorts, IsShowReport)) {
                        case SelectCommandType.Default:
                        case SelectCommandType.Lite:
                            cmd = mDBidKeyword.GetSelectBidKeyCommand(conn, SourceWheres, sorts);
                            break;
                        case SelectCommandType.FullReport:
                            cmd = mDBidKeyword.GetReportCommand(conn, SourceWheres, sorts);
                            break;
                    }
                    List<string> keywords = new List<string>();
                    // The callbacks are reassigned before every AddTask, so results from the
                    // queued command always arrive in TaskRead and TaskClear.
                    BindingDataTask.TaskReadIndex = TaskRead; //获取数据时，将其返回的异步索引放到DataGridView.BindingIndexModel中
                    BindingDataTask.TaskClearIndex = TaskClear; //清空DataGridView的异步任务
                    BindingDataTask.AddTask(key, cmd, keywords);
                }
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 将新更新加的数据插入到数据最顶端；将删除数据发送到Grid处理
        /// </summary>
        /// <param name="key"></param>
        /// <param name="addDatas"></param>
        /// <param name="deleteuuids"></param>
        public static void BindingDataAddDelete(DBKey key, List<DataGridIndexData<long>> addDatas,
            List<long> deleteuuids) {
            try {
                // New rows go to the front of the index, so after the refresh below they appear
                // first in the grid.
                BindingDataIndex.AddFirst(addDatas);

                // Each deleted id leaves both the index and SelectIndexDic, then one data refresh
                // redraws the grid for all adds and deletes together.
                foreach (var key1 in deleteuuids) {
                    BindingDataIndex.Remove(key1);
                    if (SelectIndexDic.ContainsKey(key1)) {
                        int index = 0;
                        SelectIndexDic.TryRemove(key1, out index);
                    }
                }
                BindingDataUpdate(key);
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 当添加创意等修改了数据后，更新数据，但索引未变化
        /// </summary>
        /// <param name="key"></param>
        public static void BindingDataUpdate(DBKey key) {
            try {
                // Only redraws rows through GridUpdateData; the index and scrollbar are left as
                // they are.
                if (GridUpdateData != null) {
                    GridUpdateData();
                }
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// 窗体grid绑定数据，根据点击的窗体grid前台索引，获取绑定后台的值，以集合形式返回
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ObservableCollection<object> LoadDataByPost(int start, int count) {
            ObservableCollection<object> observableCollection = new ObservableCollection<object>();
            try {
                // Clearing first means the cache only ever holds the page being built, even when
                // the load below fails.
                mCacheDictionary.Clear();
                //key,下标              
                Dictionary<long, int> dicpost = new Dictionary<long, int>();
                List<long> keywordlist = new List<long>();
                //获取索引
                int end = start + count - 1;
                // The page is loaded only if its last position exists. Example: start 0 and count
                // 50 with 40 ids gives end 49, which is not below 40, so no ids are read and the
                // collection comes back empty.
                if (end < BindingDataIndex.GetCount()) {
                    keywordlist = BindingDataIndex[start, end];
                }
                if (keywordlist != null && keywordlist.Count > 0) {
                    for (int i = 0; i < keywordlist.Count; i++) {
                        dicpost.Add(keywordlist[i], start + i);
                    }
                }
                //根据索引数字获取展示数据
                List<MBidKeywordView> list = new List<MBidKeywordView>();
                // When report display is on, no views are loaded here, so the collection returned
                // is empty.
                if (IsShowReport) {
                } else {
                    list = GetKeywordViewList(BindingDataIndex.indexKey, keywordlist);
                }
                //排序
                if (list.Count > 0) {
                    // Puts views back in index order, whatever order the query returned them in.
                    // Example: start 100 with ids 7, 3, 9 maps them to positions 100, 101, 102; an
                    // id missing from the map compares as -1. A duplicate id in the slice makes
                    // dicpost.Add throw, so the error is logged and an empty collection is
                    // returned.
                    list.Sort(delegate(MBidKeywordView xm, MBidKeywordView ym) {
                        int xindex = -1;
                        int xindex2 = xindex;
                        int yindex = xindex;
                        if (dicpost.TryGetValue(xm.KeywordID, out xindex)) {
                            xindex2 = xindex;
                        }
                        if (dicpost.TryGetValue(ym.KeywordID, out xindex)) {
                            yindex = xindex;
                        }
                        if (xindex2 > yindex) {
                            return 1;
                        }
                        else if (xindex2 < yindex) {
                            return -1;
                        }
                        else {
                            return 0;
                        }
                    });
                }
                // Each view is cached by KeywordID for GetDisplayData and added to the collection
                // handed to the grid, in the same sorted order.
                foreach (var bic in list) {
                    mCacheDictionary[bic.KeywordID] = (bic);
                    observableCollection.Add(bic);
                }

            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
            return observableCollection;
        }

        /// <summary>
        /// 展示数据
        /// </summary>
        /// <param name="keyowrdid"></param>
        /// <returns></returns>
        public static MBidKeywordView GetDisplayData(long keyowrdid) {
            if (mCacheDictionary == null)
                return null;
            MBidKeywordView view = null;
            // Returns the view only if its keyword is on the page last loaded by LoadDataByPost;
            // otherwise null.
            if (mCacheDictionary.TryGetValue(keyowrdid, out view))
                return view;
            return null;
        }

        /// <summary>
        /// 判断是否有报表列名，是的话返回FullReport
        /// </summary>
        private static SelectCommandType CheckWhereOrSortHasReport(List<SqlWhere> wheres, List<SqlSort> sorts, bool IsShowReport) {
            // The IsShowReport parameter hides the static field of the same name, so only the
            // passed value counts. Once a filter or sort is present, only the column checks decide
            // between Lite and FullReport.
            try {
                // With no filter and no sort, the result is FullReport only when reports are
                // shown. Otherwise it is Default, which AsyncGetBindingDataIndex loads as Lite.
                if (wheres == null && sorts == null) {
                    if (IsShowReport) {
                        return SelectCommandType.FullReport;
                    }
                    return SelectCommandType.Default;
                }

                // Sort columns are checked before filters; the first report column found in either
                // list ends the search.
                if (sorts != null) {
                    foreach (var sqlSort in sorts) {
                        if (ReportColumnNames.Contains(sqlSort.ColumnName)) {
                            return SelectCommandType.FullReport;
                        }
                    }
                }
                if (wheres != null) {
                    foreach (var sqlWhere in wheres) {
                        if (ReportColumnNames.Contains(sqlWhere.ColumnName)) {
                            return SelectCommandType.FullReport;
                        }
                        if (sqlWhere.Wheres != null) {
                            // A nested where list that needs a report column decides the result;
                            // otherwise the later where entries are still checked.
                            if (CheckWhereOrSortHasReport(sqlWhere.Wheres, null, IsShowReport) == SelectCommandType.FullReport) {
                                return SelectCommandType.FullReport;
                            }
                        }
                    }
                }
                // Filters or sorts exist but none touch a report column. Example: a filter on
                // Keyword alone gives Lite.
                return SelectCommandType.Lite;
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
                // On any failure the report query is chosen, since it covers report columns too.
                return SelectCommandType.FullReport;
            }
        }

        /// <summary>
        /// Sets the Collate of every sort entry to match sortType; sortType values outside the
        /// three cases leave collations unchanged.
        /// </summary>
        private static void ProcessingSorts(List<SqlSort> sorts, SortType sortType) {
            if (sorts == null || sorts.Count == 0) {
                // The reassignment is local: with a null or empty argument only the
                // SourceLoadSorts entries get a collation, and the caller's list is untouched.
                sorts = SourceLoadSorts;
            }

            if (sorts != null && sorts.Count > 0) {
                for (int i = 0; i < sorts.Count(); i++) {
                    switch (sortType) {
                        case SortType.None:
                            sorts[i].Collate = Collate.NoCase;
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

        /// <summary>
        /// Returns the ids at positions begin through end for the grid, or an empty list when end
        /// is past the last position. Errors also give an empty list.
        /// </summary>
        public static List<long> GridGetIndexByPost(int begin, int end) {
            try {
                List<long> list = new List<long>();
                // The slice is only taken when the index has more entries than end. Example: 10
                // ids and end 9 returns positions begin to 9; end 10 returns nothing.
                if (BindingDataIndex != null && BindingDataIndex.GetCount() > end) {
                    list = BindingDataIndex[begin, end];
                    return list;
                }
                return list;
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
                return new List<long>();
            }
        }

        /// <summary>
        /// Full reset used when leaving the data: besides what TaskClear resets, it clears the
        /// loader's tasks, the stored filter and the page cache. It then redraws so the grid shows
        /// no rows.
        /// </summary>
        public static void BindingDataClear() {
            try {
                mGridUpdateDisplayCount = mGridUpdateDisplayCountMin;
                mGridBusy = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                mCacheDictionary.Clear();
                if (GridClearMateInfo != null) {
                    GridClearMateInfo();
                }
                if (GridUpdateData != null) {
                    GridUpdateData();
                }
            } catch (Exception ex) {
                BidSogouLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 通过关键词内码获取关键词名
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static List<string> GetKeyword(DBKey dbkey, List<long> keywordids) {
            // Unlike most methods here this has no try/catch, so a null id list or a failing query
            // reaches the caller as an exception.
            var wheres = new List<SqlWhere>();
            wheres.Add(new SqlWhere() { ColumnName = EBidKeyword.KeywordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = keywordids.ToArray() });
            var conn = ManagerConnection.GetSQLiteConnection(dbkey);
            var keylist = mDBidKeyword.GetBidKeywordName(conn, wheres);
            return keylist;
        }
    }
}
