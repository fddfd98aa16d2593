/*
 * Business logic for backup detail rows of keyword bidding rules kept in SQLite, plus a static
 * index that feeds a virtualized grid. AsyncGetBindingDataIndex builds a key-only query and queues
 * it on BindingDataTask. BindingDataIndexDataReaderHandler then streams keyword IDs into
 * BindingDataIndex, firing the Grid* callbacks at widening intervals and once more on completion.
 * LoadDataByPost turns a row window into full records, using the backup uuid stored in
 * AdditionalConditions, and caches them for GetDisplayData. All of this lives in static fields, so
 * each new binding replaces the previous one and BindingDataClear tears it down. The other methods
 * query, map or re-stamp detail rows by backup uuid and keyword ID.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.BidQH360.AccountManager.Backup;
namespace Pro.BidQH360.Bll.BidData
{
	///	<summary>
	///	业务逻辑层(Bll):对象 BKRulesBackupDetail
	///	</summary>
	public class BKRulesBackupDetail : BKRulesBackupDetailBase
	{
		#region 广告明细大数据控制

		/// <summary>
		/// 视觉表格绑定大数据更新任务
		/// </summary>
		public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();
	    /// <summary>
	    /// 是否已完成绑定
	    /// </summary>
        public static bool BindingComplate = false;
		/// <summary>
		/// 前一次触发通知的行数
		/// </summary>
        private static int OldCount = StartCount;
		/// <summary>
		/// 通知工作状态标记
		/// </summary>
        private static bool BusyFlag = false;
		/// <summary>
		/// 最大通知间隔
		/// </summary>
        private static int MaxCount = 5000;
		/// <summary>
		/// 起步通知步长
		/// </summary>
        private static int StartCount = 50;

		/// <summary>
		/// 视觉表格绑定大数据索引管理
		/// </summary>
        public static DataGridIndexHelper<long, RuleBackupDataGridDicData, RuleBackupDataGridIndexData<long>> BindingDataIndex =
            new DataGridIndexHelper<long, RuleBackupDataGridDicData, RuleBackupDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);

		/// <summary>
		/// 视觉表格绑定大数据已读取数据缓存
		/// </summary>
        private static ConcurrentDictionary<long, MKRulesBackupDetail> GridCachData = new ConcurrentDictionary<long, MKRulesBackupDetail>();
		/// <summary>
		/// 数据操作锁
		/// </summary>
        public static object lockkey = MyTools.NewGuid();
		

		/// <summary>
        /// 清除缓存的详细信息
		/// </summary>
		public static Action GridClearMateInfo;
		/// <summary>
		/// 通知正在加载数据
		/// </summary>
		public static Action<bool> GridUpdateBusy;
		/// <summary>
		/// 通知数据更新
		/// </summary>
		public static Action GridUpdateData;
		/// <summary>
		/// 通知滚动条改变
		/// </summary>
		public static Action GridUpdateSrcoll;
		/// <summary>
		/// 全选所有数据
		/// </summary>
		public static Action ToSelectAll;
        /// <summary>
        /// 选中项目记录
        /// </summary>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();
		/// <summary>
		/// 是否需要重新加载
		/// </summary>
        public static bool NeedReload = false;
        /// <summary>
        /// 来源加载排序方式
        /// </summary>
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();
        /// <summary>
        /// 来源加载条件
        /// </summary>
        public static List<SqlWhere> SourceWheres = null;
		/// <summary>
		/// 自定义排序方式
		/// </summary>
        public static SortType CustomSortType = SortType.None;
		/// <summary>
		/// 是否是全选
		/// </summary>
        public static bool NeedSelectAll { get; set; }

        /// <summary>
		/// 通知重设绑定
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GridUpdateSrcollReset()
        {
            // Prepares a fresh read: restores the notification cadence and empties the index. It
            // is called from inside the reader callback, so the index is rebuilt from zero each
            // time a query's rows begin arriving. OldCount goes back to StartCount so the first
            // progress notice again comes after StartCount rows.
            try
            {
                //重置标记
                OldCount = StartCount;
                // BusyFlag records that GridUpdateBusy(true) was sent and still awaits a matching
                // false; GridUpdateSrcollByBindingDataIndex checks it.
                BusyFlag = false;

                // The binding counts as in progress until the completion call sets this back to
                // true.
                BindingComplate = false;
                BindingDataIndex.Clear();

                // Every callback is optional, so each is null-checked before it is invoked; the
                // same pattern repeats throughout the file.
                if (GridClearMateInfo != null) GridClearMateInfo();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a subscriber that throws does not stop the
                // caller.
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// 通知索引号发生了改变
        /// </summary>
        /// <param name="indexData">当次读取到的最后一条数据</param>
        /// <param name="isComplate">是否绑定结束了</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GridUpdateSrcollByBindingDataIndex(RuleBackupDataGridIndexData<long> indexData,bool isComplate)
        {
            // Called once per streamed row with isComplate false, and once at the end with a null
            // indexData and isComplate true. Each row is appended to the tail of BindingDataIndex.
            // A progress notice fires when the count before the append is a non-zero multiple of
            // OldCount, and OldCount then doubles up to MaxCount. With StartCount 50 and MaxCount
            // 5000, notices come at 50, 100, 200, 400, 800, 1600, 3200, 5000, 10000, 15000 rows
            // and so on.
            try
            {
                // The first call after a busy notice clears it, but only while a busy subscriber
                // exists; without one, BusyFlag stays set.
                if (BusyFlag)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        BusyFlag = false;
                    }
                }
                // BindingComplate is public, so the grid can check it to tell whether more rows
                // are still coming.
                BindingComplate = isComplate;

                if (BindingComplate)
                {
                    //已经结束 发送所有数据
                    OldCount = StartCount;
                    // On completion the scroll range and the visible data are both refreshed,
                    // wherever the cadence stood. A total such as 130 rows, which falls between
                    // notice points, therefore still reaches the grid.
                    if (GridUpdateSrcoll != null) GridUpdateSrcoll();
                    if (GridUpdateData != null) GridUpdateData();
                    // Select-all is replayed only after the full index exists, so it covers every
                    // row rather than only those read so far.
                    if (NeedSelectAll && ToSelectAll != null)
                        ToSelectAll();
                }
                else
                {
                    // A null indexData with isComplate false changes nothing.
                    if (indexData != null)
                    {
                        // The count is taken before the append, so the notice at 50 fires while
                        // the 51st row is added, and the grid sees 51 entries.
                        int nowCount = BindingDataIndex.GetCount();
                        BindingDataIndex.AddLast(indexData);
                        // The nowCount != 0 test skips the first row. GridUpdateSrcollReset sets
                        // OldCount to StartCount before any rows arrive, which keeps the divisor
                        // non-zero on this path.
                        if (nowCount != 0 && nowCount % OldCount == 0)
                        {
                            // A scroll notice is sent at every step, but GridUpdateData only at
                            // the first step, where nowCount equals StartCount. The visible page
                            // fills early, while later steps only grow the scroll range.
                            if (GridUpdateSrcoll != null) GridUpdateSrcoll();
                            //最大时更新1次
                            if (nowCount == StartCount) if (GridUpdateData != null) GridUpdateData();
                            //调整发送的基数
                            OldCount = OldCount * 2;
                            //合法化
                            if (OldCount >= MaxCount)
                            {
                                // Caps the interval. After the 3200 step, doubling would give
                                // 6400, so notices continue every 5000 rows instead.
                                OldCount = MaxCount;
                            }
                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                // Logged and ignored, so the reader loop keeps going even if one notification
                // fails.
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// 转移大数据任务线程触发的格式转换方法
        /// </summary>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BindingDataIndexDataReaderHandler(object value)
        {
            // Runs on BindingDataTask's worker with the queued item. It opens the connection for
            // the item's DBKey, executes the key-only command, rebuilds BindingDataIndex from the
            // KeywordID column, then reports completion. The item's Tag is compared with its
            // owner's Tag before the read, inside the callback and around each row; a mismatch
            // stops the work at that point.
            DataGridTask.TaskItem model = value as DataGridTask.TaskItem;
            // A mismatch here returns before the try, so the finally block never runs and no
            // completion notice is sent.
            if (model.Tag != model.GetOwner().Tag)
                return;
            try
            {
                // Uses the same DBKey that AsyncGetBindingDataIndex used to build the command.
                DbConnection con = ManagerConnection.GetSQLiteConnection(model.GetKey());
                // GetDataReader hands the reader to the lambda. A null reader is treated like a
                // stale task and skipped.
                mDKRulesBackupDetail.GetDataReader(con, model.GetCommand(), (DataReader) =>
                {
                    //已经在使用其他线程了
                    if (DataReader == null || model.Tag != model.GetOwner().Tag)
                        return;
                    // The reset below runs even though AsyncGetBindingDataIndex already cleared
                    // the index, because it also restores OldCount, BusyFlag and BindingComplate
                    // for the new cadence.
                    try
                    {
                        if (model.Tag != model.GetOwner().Tag)
                            return;
                        //清空
                        GridUpdateSrcollReset();
                        //逐行读取
                        while (DataReader.Read())
                        {
                            // Checking between rows lets a newer request cut a long read short.
                            // Rows already appended stay in the index until the next reset.
                            if (model.Tag != model.GetOwner().Tag)
                                break;
                            // The command must return a KeywordID column holding a 64-bit integer.
                            // Any other stored type makes the unboxing cast throw, which ends the
                            // loop through the catch below.
                            long keywordid = (long)DataReader["KeywordID"];
                            if (model.Tag != model.GetOwner().Tag)
                                break;
                            // Each index entry carries the source DBKey and the keyword ID, with
                            // -1 for its two remaining values.
                            RuleBackupDataGridIndexData<long> indexData = new RuleBackupDataGridIndexData<long>(model.GetKey(),keywordid, -1, -1);
                            //通知索引号改变了
                            GridUpdateSrcollByBindingDataIndex(indexData, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Read errors are logged. The outer finally still signals completion if
                        // the task is current.
                        BidQH360Log.Common.Print.Error(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                // Connection or command failures are logged here, and the finally block still
                // runs.
                BidQH360Log.Common.Print.Error(ex);
            }
            finally
            {
                try
                {
                    // Completion is signalled only for a task that is still current, so a
                    // superseded read cannot mark the newer binding complete.
                    if (model.Tag == model.GetOwner().Tag)
                    {
                        //调用完成
                        GridUpdateSrcollByBindingDataIndex(null, true);
                    }
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error(ex);
                }
            }
        }
		/// <summary>
		/// 异步加载上传数据
		/// </summary>
		/// <param name="backupuuid"></param>
		/// <param name="wheres"></param>
		/// <param name="sorts"></param>
		/// <param name="group"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsyncGetBindingDataIndex(DBKey key,string backupuuid,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            // Starts a new binding. It stores the filters, clears the index and cached grid
            // details, raises the busy notice, applies CustomSortType collation, builds a key-only
            // select command and queues it on BindingDataTask. The rows arrive later on the task's
            // thread through BindingDataIndexDataReaderHandler. The lock covers only this setup;
            // the handler does not take lockkey.
            try
            {
                lock (lockkey)
                {
                    
                    // The stored list is also the one passed to the command builder below, and it
                    // stays readable after the call returns.
                    SourceWheres = wheres;
                    //通知清除
                    BindingDataIndex.Clear();
                    if (GridClearMateInfo != null) GridClearMateInfo();
                    // BusyFlag is set only when a busy subscriber exists, pairing the true sent
                    // here with a later false.
                    if (GridUpdateBusy != null)
                    {
                        BusyFlag = true;
                        GridUpdateBusy(true);
                    }

                    // When sorts has entries, their Collate values are set from CustomSortType
                    // before the command is built from that same list.
                    LoadSqlSort(sorts, CustomSortType);
                    //清空之前的变量
                    BindingDataIndex.Clear();
                    // A null key or an empty key string ends the call after clearing, leaving an
                    // empty index and no queued task.
                    if (key == null || string.IsNullOrEmpty(key.Key))
                        return;
                    DbConnection con = ManagerConnection.GetSQLiteConnection(key);
                    // Builds the query from SourceWheres, sorts and group. The handler reads only
                    // the KeywordID column from its rows.
                    ICommand Command = mDKRulesBackupDetail.GetSelectBidKeyCommand(con, SourceWheres, sorts, group, null);
                    
                //启动多线程模式
                List<string> pas = new List<string>();
                    // The handler is assigned before the task is queued.
                    BindingDataTask.DataReaderThread = BindingDataIndexDataReaderHandler;
                    // The backup uuid is kept on the index, so LoadDataByPost can later restrict
                    // full-row queries to this backup.
                    BindingDataIndex.AdditionalConditions = backupuuid;
                    // An empty parameter list goes along with the command.
                    BindingDataTask.AddTask(key, Command, pas);
                   
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// 添加新的索引数据,并且删除无效索引
        /// </summary>
        /// <param name="addDatas"></param>
        /// <param name="deleteuuids"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindingDataAddDelete(DBKey key,List<RuleBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            // Applies incremental changes to a loaded index without rereading it. New entries go
            // to the front, and deleted keyword IDs leave both the index and the selection map.
            // The grid then gets one data refresh. A null deleteuuids throws inside the try and is
            // logged; by then addDatas has been prepended, and no refresh is sent.
            try
            {
                BindingDataIndex.AddFirst(addDatas);

                foreach (long keywordid in deleteuuids)
                {
                    BindingDataIndex.Remove(keywordid);
					// The check skips IDs that were never selected; TryRemove discards the stored
					// value through ivl.
					if (SelectIndexDic.ContainsKey(keywordid))
					{
						int ivl = 0;
						SelectIndexDic.TryRemove(keywordid, out ivl);
					}
                }
                // Only a data refresh follows; this path sends no scroll notice.
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindingDataUpdate(DBKey key)
        {
            // Forwards to the GridUpdateData subscriber, if any, and logs anything it throws.
            try
            {
                if (GridUpdateData != null) GridUpdateData();
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
        }
        /// <summary>
		/// 根据预期的行号获得数据
		/// </summary>
		/// <param name="start">起始行号</param>
		/// <param name="count">获取数据的条数</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            // Turns a window of grid rows into full detail records. It looks up the keyword IDs
            // for rows start through start+count-1, queries those rows for the stored backup uuid,
            // restores index order and refreshes the display cache. Example: with 120 indexed
            // rows, start 100 and count 20 give end 119, inside the index, so rows 100 to 119 are
            // loaded. Count 30 gives end 129 and an empty result.
            ObservableCollection<object> data = new ObservableCollection<object>();
            // The cache is cleared first, so GetDisplayData only finds rows from the latest
            // window, and an empty or failed load leaves the cache empty.
            try
            {
                //清除缓存
                GridCachData.Clear();
				Dictionary<long, int> dicpost = new Dictionary<long, int>();
                List<long> pkeywordids = new List<long>();
                // end is inclusive.
                int end = start + count - 1;
                // The whole window must lie inside the index; a window running past the tail is
                // not trimmed and loads nothing.
                if (end < BindingDataIndex.GetCount())
                {
                    pkeywordids = BindingDataIndex[start, end];
                }
				//顺序索引
				if (pkeywordids != null && pkeywordids.Count > 0)
				{
					// dicpost maps each keyword ID to its absolute row number. A duplicate ID in
					// the window makes Add throw; the catch below logs it and an empty collection
					// is returned.
					for (int i = 0; i < pkeywordids.Count; i++)
						dicpost.Add(pkeywordids[i], start + i);
				}
				else
					return new ObservableCollection<object>();
				//加载指定顺序的数据
				if (BindingDataIndex.AdditionalConditions == null || !(BindingDataIndex.AdditionalConditions is string))
                    return new ObservableCollection<object>();
                // The backup uuid comes from AsyncGetBindingDataIndex; the check above returns an
                // empty result when no binding has stored one.
                string backupuuid = BindingDataIndex.AdditionalConditions as string;
				List<MKRulesBackupDetail> tempList = new List<MKRulesBackupDetail>();
				// BindingDataIndex.indexKey supplies the DBKey for this query, and the query
				// carries no sort, hence the reordering below.
				tempList = GetDetaillListByKeywordIds(BindingDataIndex.indexKey, backupuuid, pkeywordids);
				if (tempList.Count > 0)
				{
					// Sorts by position in the window. If the window starts at 100 and holds IDs
					// 7, 3, 9, dicpost is {7:100, 3:101, 9:102}, so rows come back as 7, 3, 9
					// whatever order the query produced. An ID absent from dicpost would rank as
					// -1 and sort first.
					tempList.Sort((xm, ym) =>
					{
						int post = -1, xpost = post, ypost = post;
						if (dicpost.TryGetValue(xm.KeywordID, out post)) xpost = post;
						if (dicpost.TryGetValue(ym.KeywordID, out post)) ypost = post;
						if (xpost > ypost)
							return 1;
						else if (xpost < ypost)
							return -1;
						else return 0;
					});
				}
                //加入最新的缓存
                foreach (MKRulesBackupDetail item in tempList)
                {
                    // Indexer assignment overwrites, rather than throws, if the same keyword ID
                    // comes back twice.
                    GridCachData[item.KeywordID] = item;
                    data.Add(item);
                }

            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
            }
            // The collection may be partial or empty, but it is never null.
            return data;
        }
        /// <summary>
        /// 获得页面展示缓存中的数据
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MKRulesBackupDetail GetDisplayData(long keyowrdid)
        {
            // Read-only lookup into the window cached by LoadDataByPost; IDs outside the last
            // loaded window return null.
            if (GridCachData == null) return null;
            MKRulesBackupDetail temp = null;
            if (GridCachData.TryGetValue(keyowrdid, out temp))
            {
                return temp;
            }
            return null;
        }
        /// <summary>
        /// 功能特性
		/// <para>
		/// 1.确定当前绑定的调用类型
		/// </para>
        /// </summary>
        /// <param name="filterScreens"></param>
        /// <param name="orderbys"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SelectCommandType GetSelectCommandType(List<SqlWhere> wheres, List<SqlSort> orderbys, bool isFullSortingSchemes)
        {
            // Classifies a filter and sort combination. With no filters and no sorts, the result
            // is FullReport when isFullSortingSchemes is set and Default otherwise; any other
            // combination gives Lite. Nested filter lists are followed recursively with orderbys
            // null, but that call already has non-null wheres, so it also ends in Lite. An
            // exception is logged and mapped to FullReport.
            try
            {
                if (wheres == null && orderbys == null)
                {
                    if (isFullSortingSchemes)
                    {
                        return SelectCommandType.FullReport;
                    }
                    else
                    {
                        return SelectCommandType.Default;
                    }
                }

                // Only the first SqlWhere with a nested Wheres list is followed; any later ones
                // are not examined.
                if (wheres != null)
                {
                    foreach (SqlWhere screen in wheres)
                    {
                        if (screen.Wheres != null)
                        {
                            return GetSelectCommandType(screen.Wheres, null, isFullSortingSchemes);
                        }
                    }
                }

                return SelectCommandType.Lite;
            }
            catch (Exception e)
            {
                BidQH360Log.Bll.Print.Error(e);
                return SelectCommandType.FullReport;
            }
        }
        /// <summary>
		/// 加载排序方式
		/// </summary>
		/// <param name="sorts"></param>
		/// <param name="priceType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadSqlSort(List<SqlSort>sorts, SortType stype)
        {
            // Writes a collation into each SqlSort according to stype. SortType values other than
            // None, Length and Pinyin leave Collate as it was. The SqlSort objects are changed in
            // place, so any list holding them sees the new value.
            if (sorts == null || sorts.Count == 0)
            {
                // A null or empty sorts list falls back to SourceLoadSorts. Reassigning the
                // parameter only changes which list gets updated, not the caller's reference.
                sorts = SourceLoadSorts;
            }
			if (sorts != null && sorts.Count > 0)
			{
				for (int i = 0; i < sorts.Count(); i++)
				{
					switch (stype)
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

		#endregion

		#region 继承基类
		/// <summary>
		/// 修改备份表备份时间
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <param name="utime"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateCUTime(DBKey key, string backupuuid, DateTime utime)
		{
			// Sets CreateTime and UpdateTime to utime on every row of the backup; the model handed
			// to Update has only those two values assigned. The bool is whatever the base Update
			// returns.
			return BKRulesBackupDetailBase.Update(key, new MKRulesBackupDetail() { CreateTime = utime, UpdateTime = utime }, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Value = backupuuid } });
		}
		/// <summary>
		///当在备份列表下的具体的备份计划下点击进入详细界面时调用此方法将备份表名替换上并对其查询——包括时间控制规则
		/// </summary>
		/// <param name="key">数据库</param>
		/// <param name="backupUUID">备份基表uuid</param>
		/// <param name="mlimit">要获取的多少条</param>
		/// <returns>返回一个备份列表内所有的关键词对象集合</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlLimit mlimit = null, SqlSort msort = null)
        {
            // Loads one backup's rows, optionally limited, sorted by Keyword ascending unless
            // msort is given. It then fills TimeIntervalRules with a JSON form of the time-slot
            // items of each time-interval keyword. newModelList and DetailList share the same
            // model objects, so setting the property through DetailList changes the returned list.
            try
            {
				
                SqlWhere One = new SqlWhere();
                One.ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString();
                One.Value = backupuuid;
                One.Search = SearchSign.Equal;
				//没有排序规则时默认以关键词正序排列
				if (msort == null)
				{
					msort = new SqlSort();
					msort.ColumnName = ColumnName.EKRulesBackupDetail.Keyword.ToString();
					msort.Order = Pro.BidSqlite.Order.ASC;
				}
				List<MKRulesBackupDetail> newModelList = GetList(key, new List<SqlWhere>() { One },new List<SqlSort>() { msort }, null, mlimit);
                List<MKRulesBackupDetail> DetailList = new List<MKRulesBackupDetail>();
                List<long> KeywordIds = new List<long>();
                foreach (MKRulesBackupDetail model in newModelList)
                {
                    // Only keywords using the time-interval way get their time-slot rules
                    // attached. All other rows are still returned unchanged.
                    if (model.Ways == Pro.Bidding.Enum.BidEnum.EBiddingWays.TimeInterval)
                    {
                        DetailList.Add(model);
                        KeywordIds.Add(model.KeywordID);
                    }
                }
                if (DetailList.Count > 0)
                {
                    // One batched lookup covers all time-interval keywords, rather than one query
                    // per keyword.
                    Dictionary<long, List<BidTimeIntervalUploadItem>> dicItems = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(key, KeywordIds);
                    foreach (MKRulesBackupDetail model in DetailList)
                    {
                        // A keyword with no entry in the dictionary keeps whatever
                        // TimeIntervalRules its stored row already had.
                        if (dicItems.ContainsKey(model.KeywordID))
                            model.TimeIntervalRules = MyJson.SerializeObject(dicItems[model.KeywordID]);
                    }
                }
                return newModelList;
            }
            catch (Exception ex)
            {
                // After logging, failures return an empty list, which callers cannot tell apart
                // from an empty backup.
                BidQH360Log.Bll.Print.Error("加载明细列表数据表失败！", ex);
                return new List<MKRulesBackupDetail>();
            }
        }
        /// <summary>
		///当在备份列表下的具体的备份计划下点击进入详细界面时调用此方法将备份表名替换上并对其查询——包括时间控制规则
		/// </summary>
		/// <param name="key">数据库</param>
		/// <param name="backupUUID">备份基表uuid</param>
		/// <returns>返回一个备份列表内所有的关键词对象集合</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
		{
			// Works like the overload above but passes no limit, so every row of the backup is
			// read. The time-interval enrichment and error handling are the same.
			try
			{
				SqlWhere One = new SqlWhere();
				One.ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString();
				One.Value = backupuuid;
				One.Search = SearchSign.Equal;
				//没有排序规则时默认以关键词正序排列
				if (msort == null)
				{
					msort = new SqlSort();
					msort.ColumnName = ColumnName.EKRulesBackupDetail.Keyword.ToString();
					msort.Order = Pro.BidSqlite.Order.ASC;
				}
				List<MKRulesBackupDetail> newModelList = GetList(key, new List<SqlWhere>() { One }, new List<SqlSort>() { msort }, null, null);
				List<MKRulesBackupDetail> DetailList = new List<MKRulesBackupDetail>();
				List<long> KeywordIds = new List<long>();
				foreach (MKRulesBackupDetail model in newModelList)
				{
					// Only time-interval rows go into the rules lookup; the others are returned as
					// loaded.
					if (model.Ways == Pro.Bidding.Enum.BidEnum.EBiddingWays.TimeInterval)
					{
						DetailList.Add(model);
						KeywordIds.Add(model.KeywordID);
					}
				}
				if (DetailList.Count > 0)
				{
					Dictionary<long, List<BidTimeIntervalUploadItem>> dicItems = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(key, KeywordIds);
					foreach (MKRulesBackupDetail model in DetailList)
					{
						if (dicItems.ContainsKey(model.KeywordID))
							model.TimeIntervalRules = MyJson.SerializeObject(dicItems[model.KeywordID]);
					}
				}
				return newModelList;
			}
			catch (Exception ex)
			{
				BidQH360Log.Bll.Print.Error("加载明细列表数据表失败！", ex);
				return new List<MKRulesBackupDetail>();
			}
		}
		/// <summary>
		/// 根据备份uuid获取关键词ID集合
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<long, MKRulesBackupDetail> GetDicByBackupuuid(DBKey key, string backupuuid, List<long> kwids = null)
        {
            // Reads a backup's rows with a hand-built select over BidKeywordRulesBakDetail and
            // maps each column by hand into a dictionary keyed by KeywordID. A non-null kwids
            // narrows the result with an IN filter; null means the whole backup.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                MySqlString sql = new MySqlString();
                sql.Append("select * from ");
                sql.Append("BidKeywordRulesBakDetail");
                List<System.Data.SQLite.SQLiteParameter> param = new List<System.Data.SQLite.SQLiteParameter>();
                List<SqlWhere> filters = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value = backupuuid } };
				//传入了关键词则查询到这些即可
				if (kwids != null)
					filters.Add(new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.And, Value = kwids.ToArray() });
                // The filters are rendered into sql and param through ref arguments, so both are
                // complete before the command is created below.
                MySQLTools.GetWhere(filters, ref sql, ref param);
				Dictionary<long, MKRulesBackupDetail> dic = new Dictionary<long, MKRulesBackupDetail>();
                mDKRulesBackupDetail.GetDataReader(conn, new ICommand()
                {
                    Connection = conn,
                    SqlText = sql.ToString(),
                    Parameters = param.ToArray()
                }, (DataReader) =>
                {
                    // Each column is read by name through GetColumnString. DBNull leaves the
                    // model's default in place, and other values are cast directly, so the stored
                    // type must match each cast. A mismatch throws, and the whole call then logs
                    // and returns an empty dictionary.
                    while (DataReader.Read())
                    {
                        MKRulesBackupDetail bdetail = new MKRulesBackupDetail();
                        object obj = null;
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)];
                        if (obj != DBNull.Value)
                            bdetail.SetBackupuuid((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)];
                        if (obj != DBNull.Value)
                            bdetail.SetKeywordID((System.Int64)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)];
                        if (obj != DBNull.Value)
                            bdetail.SetKeyword((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)];
                        if (obj != DBNull.Value)
                            bdetail.SetAccountID((System.Int64)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)];
                        if (obj != DBNull.Value)
                            bdetail.SetAccountName((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)];
                        if (obj != DBNull.Value)
                            bdetail.SetPlanID((System.Int64)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)];
                        if (obj != DBNull.Value)
                            bdetail.SetPlanName((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)];
                        if (obj != DBNull.Value)
                            bdetail.SetGroupID((System.Int64)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)];
                        if (obj != DBNull.Value)
                            bdetail.SetGroupName((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Device)];
                        if (obj != DBNull.Value)
                            bdetail.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)];
                        if (obj != DBNull.Value)
                            bdetail.SetReplaceKeyword((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)];
                        if (obj != DBNull.Value)
                            bdetail.SetBiddingPause((Pro.Bidding.Enum.BidEnum.EBiddingPause)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)];
                        if (obj != DBNull.Value)
                            bdetail.SetAdRankBegin((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)];
                        if (obj != DBNull.Value)
                            bdetail.SetAdRankEnd((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.RankType)];
                        if (obj != DBNull.Value)
                            bdetail.SetRankType((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)];
                        if (obj != DBNull.Value)
                            bdetail.SetMaxBid((System.Double)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)];
                        if (obj != DBNull.Value)
                            bdetail.SetMaxBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)];
                        if (obj != DBNull.Value)
                            bdetail.SetIsEnableEstimate((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)];
                        if (obj != DBNull.Value)
                            bdetail.SetRegionType((Pro.Bidding.Enum.BidEnum.ERegionType)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Region)];
                        if (obj != DBNull.Value)
                            bdetail.SetRegion((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)];
                        if (obj != DBNull.Value)
                            bdetail.SetDefaultRegion((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)];
                        if (obj != DBNull.Value)
                            bdetail.SetMinBid((System.Double)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Ways)];
                        if (obj != DBNull.Value)
                            bdetail.SetWays((Pro.Bidding.Enum.BidEnum.EBiddingWays)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)];
                        if (obj != DBNull.Value)
                            bdetail.SetStartDate((System.DateTime)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)];
                        if (obj != DBNull.Value)
                            bdetail.SetEndDate((System.DateTime)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)];
                        if (obj != DBNull.Value)
                            bdetail.SetScheduleInterval((System.Int32)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)];
                        if (obj != DBNull.Value)
                            bdetail.SetOptHours((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Priority)];
                        if (obj != DBNull.Value)
                            bdetail.SetPriority((Pro.Bidding.Enum.BidEnum.EPriority)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)];
                        if (obj != DBNull.Value)
                            bdetail.SetStrategy((Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)];
                        if (obj != DBNull.Value)
                            bdetail.SetRestorePrice((System.Double)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)];
                        if (obj != DBNull.Value)
                            bdetail.SetVirtualHeight((System.Double)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.Type)];
                        if (obj != DBNull.Value)
                            bdetail.SetType((Pro.Bidding.Enum.BidEnum.EBiddingRulesType)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)];
                        if (obj != DBNull.Value)
                            bdetail.SetCreateTime((System.DateTime)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)];
                        if (obj != DBNull.Value)
                            bdetail.SetUpdateTime((System.DateTime)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)];
                        if (obj != DBNull.Value)
                            bdetail.SetTimeIntervalRules((System.String)obj);
                        obj = DataReader[GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)];
                        if (obj != DBNull.Value)
                            bdetail.SetOutOfTimeInterval((Pro.BidQH360.BidManager.Enum.EOutOfTimeInterval)obj);
                        // Indexer assignment lets a later row with the same KeywordID replace an
                        // earlier one instead of throwing.
                        dic[bdetail.KeywordID] = bdetail;
                    }

                });
                return dic;
            }
            catch (Exception ex)
            {
                // As with GetDetaillList, a failure and an empty backup both come back as an empty
                // dictionary.
                BidQH360Log.Bll.Print.Error("获取详细信息失败！", ex);
                return new Dictionary<long, MKRulesBackupDetail>();
            }
        }
        /// <summary>
		/// 通过key，备份uuid获取备份与线上规则对比结果
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid,List<long> listKeywordIds)
		{
			// Fetches the backup's rows whose KeywordID is in listKeywordIds. There is no try
			// here, so a null list throws a NullReferenceException to the caller.
			List<SqlWhere> filters = new List<SqlWhere>();

			SqlWhere filter = new SqlWhere();
			filter.ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString();
			filter.Value = backupuuid;
			filter.Search = SearchSign.Equal;
			filter.Connection = ConnectionSign.And;
			filters.Add(filter);

			filter = new SqlWhere();
			filter.ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString();
			filter.Value = listKeywordIds.ToArray();
			filter.Search = SearchSign.In;
			filter.Connection = ConnectionSign.And;
			filters.Add(filter);

			return GetList(key, filters);
		}
		/// <summary>
		/// Runs the same query as the overload above, but returns a dictionary keyed by KeywordID
		/// in which a later duplicate replaces an earlier one. A null or empty result gives an
		/// empty dictionary, while a null listKeywordIds throws to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<long, MKRulesBackupDetail> GetDetaillDic(DBKey key, string backupuuid, List<long> listKeywordIds)
		{
			Dictionary<long, MKRulesBackupDetail> dic = new Dictionary<long, MKRulesBackupDetail>();

			List<SqlWhere> filters = new List<SqlWhere>();

			SqlWhere filter = new SqlWhere();
			filter.ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString();
			filter.Value = backupuuid;
			filter.Search = SearchSign.Equal;
			filter.Connection = ConnectionSign.And;
			filters.Add(filter);

			filter = new SqlWhere();
			filter.ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString();
			filter.Value = listKeywordIds.ToArray();
			filter.Search = SearchSign.In;
			filter.Connection = ConnectionSign.And;
			filters.Add(filter);
			List<MKRulesBackupDetail> listDetail = GetList(key, filters);
			if (listDetail != null && listDetail.Count > 0)
			{
				foreach (MKRulesBackupDetail model in listDetail)
				{
					dic[model.KeywordID] = model;
				}
			}

			return dic;
		}
		/// <summary>
		/// 原则上 唯一变为了关键词ID了
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <param name="kwids"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<MKRulesBackupDetail> GetDetaillListByKeywordIds(DBKey key, string backupuuid, List<long> kwids)
		{
			// Used by LoadDataByPost. Both filters are joined with And, so only rows of this
			// backup whose KeywordID is in kwids come back. No sort is passed, which is why the
			// caller reorders them.
			return GetList(key, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value = backupuuid }
			, new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.And,Value= kwids.ToArray() } });
		}
		/// <summary>
		/// 根据备份uuid获取关键词ID集合
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<long> GetDetaill(DBKey key, string backupuuid)
		{
			// Collects the keyword IDs of one backup. The final GetList argument names KeywordID,
			// and only that property is read from each result; a null or empty result gives an
			// empty list.
			List<long> listKeywordIds = new List<long>();
			//关键词ID
			List<SqlWhere> filters = new List<SqlWhere>();
			filters.Add(new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.And, Value = backupuuid });
			List<MKRulesBackupDetail> listDetail = GetList(key, filters, null, null, null, ColumnName.EKRulesBackupDetail.KeywordID);
			if (listDetail != null && listDetail.Count > 0)
			{
				foreach (MKRulesBackupDetail model in listDetail)
				{
					listKeywordIds.Add(model.KeywordID);
				}
			}

			return listKeywordIds;
		}
		#endregion

		/// <summary>
		/// 修改备份明细的时间
		/// </summary>
		/// <param name="key"></param>
		/// <param name="backupuuid"></param>
		/// <param name="utime"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateLocTime(DBKey key, string backupuuid, DateTime utime)
		{
			// Same update as UpdateCUTime: CreateTime and UpdateTime of every row with this backup
			// uuid become utime.
			return BKRulesBackupDetailBase.Update(key, new MKRulesBackupDetail() { CreateTime = utime, UpdateTime = utime }, new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Value = backupuuid } });
		}
		/// <summary>
		/// 根据行号范围获取索引
		/// </summary>
		/// <param name="begin">起始行号</param>
		/// <param name="end">结束行号</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<long> GridGetIndexByPost(int begin, int end)
		{
			// Returns the keyword IDs for rows begin through end of the current index. As in
			// LoadDataByPost, end must be below the count, otherwise the list is empty. Errors are
			// logged and also give an empty list.
			try
			{
				List<long> ids = new List<long>();
				if (BindingDataIndex != null && BindingDataIndex.GetCount() > end)
				{
					ids = BindingDataIndex[begin, end];
				}
				return ids;
			}
			catch (Exception ex)
			{
				BidQH360Log.Bll.Print.Error(ex);
				return new List<long>();
			}
		}
		/// <summary>
		/// 清除绑定数据
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BindingDataClear()
		{
			// Full teardown of the grid binding. It resets the cadence and flags and clears queued
			// tasks, the stored filter, the index and the cache. It then asks the grid to drop its
			// details and redraw from the now empty index.
			try
			{
				OldCount = StartCount;
				BusyFlag = false;
				BindingComplate = false;
				BindingDataTask.ClearTask();
				SourceWheres = null;
				BindingDataIndex.Clear();
				GridCachData.Clear();
				if (GridClearMateInfo != null) GridClearMateInfo();
				if (GridUpdateData != null) GridUpdateData();
			}
			catch (Exception ex)
			{
				BidQH360Log.Bll.Print.Error(ex);
			}
		}

		/// <summary>
		/// 转换为字典格式
		/// </summary>
		/// <param name="dataGridIndex"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static RuleBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<Int64> dataGridIndex)
		{
			// Factory passed to BindingDataIndex's constructor; the conversion itself is done by
			// RuleBackupDataGridDicData.ConvertToDataGridDicData.
			RuleBackupDataGridDicData dic = new RuleBackupDataGridDicData();
			dic.ConvertToDataGridDicData(dataGridIndex);
			return dic;
		}
		/// <summary>
		/// 构造结构化索引信息
		/// </summary>
		/// <param name="post"></param>
		/// <param name="parentid"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static RuleBackupDataGridIndexData<long> ConvertToIndexData(DBKey dbKey,long post, long parentid, long id)
		{
			// Factory passed to BindingDataIndex's constructor; its arguments go to the
			// RuleBackupDataGridIndexData constructor in the order received.
			return new RuleBackupDataGridIndexData<long>(dbKey,post, parentid, id);
		}

	}

}
