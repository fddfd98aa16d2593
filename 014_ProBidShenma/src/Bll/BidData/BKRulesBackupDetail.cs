/*
 * Keeps rule-backup detail rows (one rule per keyword in a backup) in SQLite and serves them to a
 * paged grid. The query methods filter by backup id and, optionally, by keyword ids. Two
 * GetDetaillList overloads refresh the time-interval rules of keyword-bound rows after loading
 * them. For the grid, AsyncGetBindingDataIndex builds a keyword-id query and queues it on
 * BindingDataTask. LoadBindingIndex then streams the ids into BindingDataIndex through
 * AddBindingIndex, which notifies the UI through the static delegates, and LoadDataByPost fetches
 * full rows for the visible window. All of this state is static and shared, so one grid is driven
 * at a time.
 */
namespace Pro.BidShenma.Bll.BidData
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Linq;
    using Pro.Bidding.SQLite;
    using Pro.BidShenma.AccountManager.Backup;
    using Pro.BidShenma.BidManager.Enum;
    using Pro.BidShenma.Common;
    using Pro.BidShenma.Common.DataGrid;
    using Pro.BidShenma.Dal.BidData;
    using Pro.BidShenma.Model.BidData;
    using Pro.BidShenma.Model.BidData.ColumnName;
    using static Pro.BidShenma.Model.BidData.MKRulesBackupDetailBase;
    using Pro.BidSqlite;
    using Pro.Common;
    using static Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// Every member is static, so the index, caches, flags and UI delegates are shared by all
    /// callers. Unqualified calls such as GetList, Update and GetColumnString resolve through the
    /// base class or the static imports above.
    /// </summary>
    public class BKRulesBackupDetail : BKRulesBackupDetailBase
    {

        //
        // 摘要:
        //     异步加载
        public static DataGridViewTask<long> BindingDataTask = new DataGridViewTask<long>();

        //
        // 摘要:
        //     绑定完成
        public static bool BindingComplate;

        /// <summary>
        /// Backing field for NeedSelectAll. AddBindingIndex reads it only when a load completes, to
        /// decide whether to fire ToSelectAll.
        /// </summary>
        private static bool _NeedSelectAll;

        /// <summary>
        /// Setting this selects nothing by itself. It takes effect at the next completed index
        /// load.
        /// </summary>
        public static bool NeedSelectAll
        {
            get { return _NeedSelectAll; }
            set { _NeedSelectAll = value; }
        }


        //
        // 摘要:
        //     用于加载的分页元素个数
        private static int LoadTagCount = DefaultLoadTagCount;

        /// <summary>
        /// Set to true when AsyncGetBindingDataIndex sends GridUpdateBusy(true). It is cleared once
        /// the matching GridUpdateBusy(false) has been sent, so a load sends that false only once.
        /// </summary>
        private static bool NeedCancelSelectChange;

        /// <summary>
        /// Paging threshold that ResetBindingIndex and a completed load restore LoadTagCount to.
        /// AddBindingIndex also compares against it to send the single mid-load data refresh.
        /// </summary>
        private static int DefaultLoadTagCount = 50;

        //
        // 摘要:
        //     每一个还没有绑定UI的个数
        private static int UnloadMaxCount = 5000;

        //
        // 摘要:
        //     分页索引辅助帮助类
        public static DataGridIndexHelper<long, RuleBackupDataGridDicData, RuleBackupDataGridIndexData<long>> BindingDataIndex = new DataGridIndexHelper<long, RuleBackupDataGridDicData, RuleBackupDataGridIndexData<long>>(ConvertToDicData, ConvertToIndexData);

        //
        // 摘要:
        //     当前加载到UI列表里面的元素
        private static ConcurrentDictionary<long, MKRulesBackupDetail> displayDataDic = new ConcurrentDictionary<long, MKRulesBackupDetail>();

        /// <summary>
        /// 由于BindingDataIndex可能被其他线程修改，使用此锁解决
        /// </summary>
        public static object lockkey = MyTools.NewGuid();


        //
        // 摘要:
        //     通知界面清空一切绑定数据
        public static Action GridClearMateInfo;

        //
        // 摘要:
        //     通知界面是否正在处理数据状态
        public static Action<bool> GridUpdateBusy;

        //
        // 摘要:
        //     通知界面更新数据
        public static Action GridUpdateData;

        //
        // 摘要:
        //     通知界面更新滚动条
        public static Action GridUpdateSrcoll;

        //
        // 摘要:
        //     全选 模拟button click
        public static Action ToSelectAll;

        //
        // 摘要:
        //     选中值，<index,keywordid>
        public static ConcurrentDictionary<long, int> SelectIndexDic = new ConcurrentDictionary<long, int>();


        //
        // 摘要:
        //     是否需要重新加载
        public static bool NeedReload;

        //
        // 摘要:
        //     排序器
        public static List<SqlSort> SourceLoadSorts = new List<SqlSort>();

        //
        // 摘要:
        //     左边计划列表满足的条件
        public static List<SqlWhere> SourceWheres;

        //
        // 摘要:
        //     当前选中的计划排序类型
        public static SortType CustomSortType = SortType.None;

        /// <summary>
        /// 更改时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="utime"></param>
        /// <returns></returns>
        public static bool UpdateLocTime(DBKey key, string backupuuid, DateTime utime)
        {
            // The model carries only the two timestamps, both set to utime, and the where clause
            // limits the update to rows whose Backupuuid equals backupuuid. The bool comes
            // straight from the inherited Update.
            return Update(key, new MKRulesBackupDetail { CreateTime = utime, UpdateTime = utime }, new List<SqlWhere>()
            {
                new SqlWhere
                {
                    ColumnName = EKRulesBackupDetail.Backupuuid.ToString(),
                    Search = SearchSign.Equal,
                    Value = backupuuid,
                }
            });


        }
        //
        // 摘要:
        //     获取某一个备份下面的规则
        //
        // 参数:
        //   key:
        //
        //   backupuuid:
        //
        //   mlimit:
        //
        //   msort:
        //
        // 返回结果:
        //     List<MKRulesBackupDetail>
        public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlLimit mlimit = null, SqlSort msort = null)
        {
            // Any failure, including one in the time-interval lookup, is logged and turned into an
            // empty list. Callers therefore cannot tell an error from an empty backup.
            try
            {
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = EKRulesBackupDetail.Backupuuid.ToString();
                sqlWhere.Value = backupuuid;
                sqlWhere.Search = SearchSign.Equal;
                // With no sort given, rows come back ordered by Keyword ascending.
                if (msort == null)
                {
                    msort = new SqlSort();
                    msort.ColumnName = EKRulesBackupDetail.Keyword.ToString();
                    msort.Order = Order.ASC;
                }

                // The optional mlimit is passed through, so paging happens in the query and not
                // after loading.
                List<MKRulesBackupDetail> detaillList = GetList(key, new List<SqlWhere> { sqlWhere }, new List<SqlSort> { msort }, null, mlimit);

                #region 计算绑定定时分时计划
                // Rows whose Ways is BindingKeywordDimension are gathered first, so a single
                // lookup fetches the interval rules for all their keyword ids.
                List<MKRulesBackupDetail> tempTimeData = new List<MKRulesBackupDetail>();
                List<long> tempBindingKeowordIds = new List<long>();

                foreach (MKRulesBackupDetail detail in detaillList)
                {
                    if (detail.Ways == EBiddingWays.BindingKeywordDimension)
                    {
                        tempTimeData.Add(detail);
                        tempBindingKeowordIds.Add(detail.KeywordID);
                    }
                }
                if (tempTimeData.Count > 0)
                {
                    // Example: if the rows include bound keywords 11 and 12 and the map holds only
                    // 11, row 11 gets fresh JSON and row 12 keeps whatever TimeIntervalRules the
                    // table held.
                    Dictionary<long, List<BidTimeIntervalUploadItem>> timedit = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(key, tempBindingKeowordIds);

                    foreach (MKRulesBackupDetail detail in tempTimeData)
                    {
                        // The stored column value is replaced by the serialized list from the
                        // interval-rule table. The change applies only to the returned objects and
                        // is not written back.
                        if (timedit.ContainsKey(detail.KeywordID))
                            detail.TimeIntervalRules = MyJson.SerializeObject(timedit[detail.KeywordID]);
                    }
                }
                #endregion

                return detaillList;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ColumnName.Backup_Detail_172, ex);
                return new List<MKRulesBackupDetail>();

            }


        }

        //
        // 摘要:
        //     获取某一个备份下面的规则
        //
        // 参数:
        //   key:
        //
        //   backupuuid:
        //
        //   msort:
        //
        // 返回结果:
        //     List<MKRulesBackupDetail>
        public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid, SqlSort msort = null)
        {
            // Same as the overload above but without a limit, so every row of the backup is loaded
            // before the interval rules are filled in.
            try
            {
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = EKRulesBackupDetail.Backupuuid.ToString();
                sqlWhere.Value = backupuuid;
                sqlWhere.Search = SearchSign.Equal;
                if (msort == null)
                {
                    msort = new SqlSort();
                    msort.ColumnName = EKRulesBackupDetail.Keyword.ToString();
                    msort.Order = Order.ASC;
                }

                // Default sort handling and the time-interval enrichment below match the limited
                // overload.
                List<MKRulesBackupDetail> detaillList = GetList(key, new List<SqlWhere> { sqlWhere }, new List<SqlSort> { msort });

                #region 计算绑定定时分时计划
                List<MKRulesBackupDetail> tempTimeData = new List<MKRulesBackupDetail>();
                List<long> tempBindingKeowordIds = new List<long>();

                foreach (MKRulesBackupDetail detail in detaillList)
                {
                    if (detail.Ways == EBiddingWays.BindingKeywordDimension)
                    {
                        tempTimeData.Add(detail);
                        tempBindingKeowordIds.Add(detail.KeywordID);
                    }
                }
                if (tempTimeData.Count > 0)
                {
                    Dictionary<long, List<BidTimeIntervalUploadItem>> timedit = BBidTimeIntervalRules.GetDicTimeIntervalItemsByKwIds(key, tempBindingKeowordIds);

                    foreach (MKRulesBackupDetail detail in tempTimeData)
                    {
                        if (timedit.ContainsKey(detail.KeywordID))
                            detail.TimeIntervalRules = MyJson.SerializeObject(timedit[detail.KeywordID]);
                    }
                }
                #endregion

                return detaillList;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ColumnName.Backup_Detail_172, ex);
                return new List<MKRulesBackupDetail>();

            }


        }

        /// <summary>
        /// 依备份ID，获取对应的字典数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, MKRulesBackupDetail> GetDicByBackupuuid(DBKey key, string backupuuid, List<long> kwids = null)
        {
            try
            {
                // Builds the SQL by hand and reads the columns itself, instead of going through
                // GetList.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);

                MySqlString sb = new MySqlString();

                List<SQLiteParameter> parameterlist = new List<SQLiteParameter>();

                // The select prefix comes from DTagString. GetWhere then appends the conditions
                // and fills parameterlist with matching SQLite parameters.
                sb.Append(DTagString.Select_1);
                sb.Append(DTagString.sql_1);
                List<SqlWhere> wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = EKRulesBackupDetail.Backupuuid.ToString(), Search = SearchSign.Equal, Connection = ConnectionSign.AND, Value = backupuuid } };
                // A null kwids leaves out the keyword filter, so the whole backup is returned.
                if (kwids != null)
                    wheres.Add(new SqlWhere() { ColumnName = EKRulesBackupDetail.KeywordID.ToString(), Search = SearchSign.InValues, Connection = ConnectionSign.AND, Value = kwids.ToArray() });
                MySQLTools.GetWhere(wheres, ref sb, ref parameterlist);
                Dictionary<long, MKRulesBackupDetail> dic = new Dictionary<long, MKRulesBackupDetail>();
                // The callback reads every row before GetDataReader returns, so dic is complete by
                // the time it is returned.
                mDKRulesBackupDetail.GetDataReader(conn, new ICommand()
                {
                    Connection = conn,
                    SqlText = sb.ToString(),
                    Parameters = parameterlist.ToArray()
                }, reader =>
                {
                    // Each row becomes a new model. A column is applied only when it is not
                    // DBNull, so null columns keep the model's default values.
                    while (reader.Read())
                    {
                        MKRulesBackupDetail model = new MKRulesBackupDetail();

                        object o = null;
                        // These casts are unboxing conversions. Each succeeds only when the
                        // reader's boxed type matches exactly; otherwise an InvalidCastException
                        // is thrown, for example when a long column is read with an int cast.
                        o = reader[GetColumnString(EKRulesBackupDetail.Backupuuid)];
                        if (o != DBNull.Value) model.SetBackupuuid((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.KeywordID)];
                        if (o != DBNull.Value) model.SetKeywordID((long)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.Keyword)];
                        if (o != DBNull.Value) model.SetKeyword((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.AccountID)];
                        if (o != DBNull.Value) model.SetAccountID((long)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.AccountName)];
                        if (o != DBNull.Value) model.SetAccountName((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.PlanID)];
                        if (o != DBNull.Value) model.SetPlanID((long)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.PlanName)];
                        if (o != DBNull.Value) model.SetPlanName((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.GroupID)];
                        if (o != DBNull.Value) model.SetGroupID((long)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.GroupName)];
                        if (o != DBNull.Value) model.SetGroupName((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.Device)];
                        // Unboxing into an enum works only when the boxed value has the enum's
                        // exact underlying type.
                        if (o != DBNull.Value) model.SetDevice((EDeviceType)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.ReplaceKeyword)];
                        if (o != DBNull.Value) model.SetReplaceKeyword((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.BiddingPause)];
                        if (o != DBNull.Value) model.SetBiddingPause((EBiddingPause)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.AdRankBegin)];
                        if (o != DBNull.Value) model.SetAdRankBegin((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.AdRankEnd)];
                        if (o != DBNull.Value) model.SetAdRankEnd((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.RankType)];
                        if (o != DBNull.Value) model.SetRankType((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.MaxBid)];
                        if (o != DBNull.Value) model.SetMaxBid((double)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.MaxBidType)];
                        if (o != DBNull.Value) model.SetMaxBidType((EFixedBidType)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.IsEnableEstimate)];
                        if (o != DBNull.Value) model.SetIsEnableEstimate((int)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.RegionType)];
                        if (o != DBNull.Value) model.SetRegionType((ERegionType)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.Region)];
                        if (o != DBNull.Value) model.SetRegion((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.DefaultRegion)];
                        if (o != DBNull.Value) model.SetDefaultRegion((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.MinBid)];
                        if (o != DBNull.Value) model.SetMinBid((double)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.Ways)];
                        if (o != DBNull.Value) model.SetWays((EBiddingWays)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.StartDate)];
                        if (o != DBNull.Value) model.SetStartDate((DateTime)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.EndDate)];
                        if (o != DBNull.Value) model.SetEndDate((DateTime)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.ScheduleInterval)];
                        if (o != DBNull.Value) model.SetScheduleInterval((int)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.OptHours)];
                        if (o != DBNull.Value) model.SetOptHours((string)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.Priority)];
                        if (o != DBNull.Value) model.SetPriority((EPriority)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.Strategy)];
                        if (o != DBNull.Value) model.SetStrategy((EBiddingRulesStrategy)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.RestorePrice)];
                        if (o != DBNull.Value) model.SetRestorePrice((double)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.VirtualHeight)];
                        if (o != DBNull.Value) model.SetVirtualHeight((double)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.Type)];
                        if (o != DBNull.Value) model.SetType((EBiddingRulesType)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.CreateTime)];
                        if (o != DBNull.Value) model.SetCreateTime((DateTime)o);
                        o = reader[GetColumnString(EKRulesBackupDetail.UpdateTime)];
                        if (o != DBNull.Value) model.SetUpdateTime((DateTime)o);


                        o = reader[GetColumnString(EKRulesBackupDetail.TimeIntervalRules)];
                        if (o != DBNull.Value) model.SetTimeIntervalRules((string)o);

                        o = reader[GetColumnString(EKRulesBackupDetail.OutOfTimeInterval)];
                        if (o != DBNull.Value) model.SetOutOfTimeInterval((EOutOfTimeInterval)o);

                        // Keyed by KeywordID, so if the same keyword appears twice in one backup,
                        // the row read last wins.
                        dic[model.KeywordID] = model;
                    }
                });

                return dic;
            }
            catch (Exception ex)
            {
                // Errors are logged and an empty dictionary is returned instead of a partial one.
                BidShenmaLog.Bll.Print.Error(ColumnName.Backup_Detail26, ex);
                return new Dictionary<long, MKRulesBackupDetail>();
            }

        }
        //
        // 摘要:
        //     获取某一个备份下面的规则
        //
        // 参数:
        //   key:
        //
        //   backupuuid:
        //
        //   listKeywordIds:
        //
        // 返回结果:
        //     List<MKRulesBackupDetail>
        public static List<MKRulesBackupDetail> GetDetaillList(DBKey key, string backupuuid, List<long> listKeywordIds)
        {
            // This overload has no try/catch and no time-interval enrichment. A null
            // listKeywordIds throws NullReferenceException at ToArray and reaches the caller.
            List<SqlWhere> wheres = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = EKRulesBackupDetail.Backupuuid.ToString();
            where.Value = backupuuid;
            where.Search = SearchSign.Equal;
            where.Connection = ConnectionSign.AND;
            wheres.Add(where);

            where = new SqlWhere();
            where.ColumnName = EKRulesBackupDetail.KeywordID.ToString();
            where.Value = listKeywordIds.ToArray();
            where.Search = SearchSign.InValues;
            where.Connection = ConnectionSign.AND;
            wheres.Add(where);

            return GetList(key, wheres);
        }

        /// <summary>
        /// Returns just the keyword ids that belong to a backup.
        /// </summary>
        public static List<long> GetDetaill(DBKey key, string backupuuid)
        {
            List<long> boundskw = new List<long>();

            List<SqlWhere> wheres = new List<SqlWhere>();

            SqlWhere ways = new SqlWhere();

            ways.ColumnName = EKRulesBackupDetail.Backupuuid.ToString();
            ways.Value = backupuuid;
            ways.Search = SearchSign.Equal;
            ways.Connection = ConnectionSign.AND;
            wheres.Add(ways);

            // Only the KeywordID column is requested, so every other field of these models keeps
            // its default.
            List<MKRulesBackupDetail> list = GetList(key, wheres, columns: new EKRulesBackupDetail[] { EKRulesBackupDetail.KeywordID });
            // A null or empty result yields an empty list rather than null.
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    boundskw.Add(item.KeywordID);
                }
            }
            return boundskw;
        }



        #region 索引绑定

        /// <summary>
        /// 获取某一个备份下面指定关键词的规则
        /// </summary>
        /// <param name="key"></param>
        /// <param name="backupuuid"></param>
        /// <param name="kwids"></param>
        private static List<MKRulesBackupDetail> GetListByKeywordIds(DBKey key, string backupuuid, List<long> kwids)
        {
            // Same backup-plus-keyword filter as the list overload. LoadDataByPost uses it to
            // fetch exactly the ids in the visible window.
            List<SqlWhere> wheres = new List<SqlWhere>{  new SqlWhere(){ColumnName= EKRulesBackupDetail.Backupuuid.ToString(),Search=SearchSign.Equal,Connection=ConnectionSign.AND,Value=backupuuid},
                new SqlWhere(){ColumnName= EKRulesBackupDetail.KeywordID.ToString(),Search=SearchSign.InValues,Connection=ConnectionSign.AND,Value=kwids.ToArray()}
            };
            return GetList(key, wheres);

        }

        /// <summary>
        /// 清空绑定数据
        /// </summary>
        private static void ResetBindingIndex()
        {
            // Called inside the reader callback, just before ids start streaming, so the grid is
            // emptied again right before it is refilled.
            try
            {
                LoadTagCount = DefaultLoadTagCount;
                // Ends the busy state set by AsyncGetBindingDataIndex if it has not already been
                // ended.
                if (NeedCancelSelectChange && GridUpdateBusy != null)
                {
                    GridUpdateBusy(false);
                }
                NeedCancelSelectChange = false;
                BindingComplate = false;
                // Clears the index first, then tells the UI to drop its bound rows, so the UI
                // never reads stale positions.
                BindingDataIndex.Clear();
                GridClearMateInfo?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }

        }

        /// <summary>
        /// 单条数据绑定，只在数据加载时候使用
        /// </summary>
        private static void AddBindingIndex(RuleBackupDataGridIndexData<long> mdl, bool all)
        {
            // Called once per keyword id with all set to false, and then once with null and true
            // to mark the end of the load.
            try
            {
                // The first call after a load starts ends the busy state. The flag is cleared only
                // when a handler exists.
                if (NeedCancelSelectChange)
                {
                    if (GridUpdateBusy != null)
                    {
                        GridUpdateBusy(false);
                        NeedCancelSelectChange = false;
                    }
                }

                //索引已经加载完成了，防止重复调用
                BindingComplate = all;
                //如果没有分页
                if (BindingComplate)
                {
                    // On completion, the threshold is restored and the UI refreshes its scroll
                    // range and data. A pending select-all runs last, so it sees every row.
                    LoadTagCount = DefaultLoadTagCount;
                    //最终加载数据
                    GridUpdateSrcoll?.Invoke();
                    GridUpdateData?.Invoke();
                    if (NeedSelectAll)
                        ToSelectAll?.Invoke();
                    return;
                }

                if (mdl != null)
                {
                    //添加绑定
                    int count = BindingDataIndex.GetCount();
                    // count is read before AddLast, so it is the number of ids that were already
                    // present.
                    BindingDataIndex.AddLast(mdl);
                    //通知界面加载数据
                    if (count != 0 && count % LoadTagCount == 0)
                    {
                        // Worked example with a threshold of 50: adding item 51 (count 50)
                        // refreshes scroll and data, and the threshold becomes 100. Counts 100,
                        // 200, 400, 800, 1600 and 3200 refresh scroll only. At 3200 the threshold
                        // would double to 6400 but is capped at 5000, so later scroll refreshes
                        // come at 5000, 10000 and so on.
                        GridUpdateSrcoll?.Invoke();
                        if (count == DefaultLoadTagCount)
                            GridUpdateData?.Invoke();
                        LoadTagCount = LoadTagCount * 2;
                        // Caps the doubling so scroll updates keep arriving every 5000 ids on very
                        // large loads.
                        if (LoadTagCount >= UnloadMaxCount)
                        {
                            LoadTagCount = UnloadMaxCount;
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
        /// 内容数据绑定
        /// </summary>
        /// <param name="state"></param>
        private static void LoadBindingIndex(object state)
        {
            // Runs as BindingDataTask.DataReaderThread, and state must be a
            // RuleBackupDataGridViewTaskModel.
            RuleBackupDataGridViewTaskModel model = state as RuleBackupDataGridViewTaskModel;
            // Tag is compared with CurrentTag before connecting, inside the callback, around every
            // row, and before completion. A task whose Tag no longer equals CurrentTag therefore
            // stops adding ids and never signals completion.
            if (model.Tag != model.CurrentTag)
                return;
            try
            {

                DbConnection conn = ManagerConnection.GetSQLiteConnection(model.Key);

                mDKRulesBackupDetail.GetDataReader(conn, model.Command, (DataReader) =>
                {
                    if (DataReader == null)
                        return;
                    if (model.Tag != model.CurrentTag)
                        return;
                    try
                    {
                        if (model.Tag != model.CurrentTag)
                            return;
                        // Clears the index again only after the reader is available, so ids from
                        // this query are the only ones added.
                        ResetBindingIndex();
                        //预处理
                        while (DataReader.Read())
                        {

                            if (model.Tag != model.CurrentTag)
                            {
                                break;
                            }

                            // Only KeywordID is read from each row. The grid index holds ids
                            // alone, and full rows are loaded later per window.
                            long id = (long)DataReader[GetColumnString(EKRulesBackupDetail.KeywordID)];

                            if (model.Tag != model.CurrentTag)
                            {
                                break;
                            }

                            // The id goes in the constructor slot that ConvertToIndexData calls
                            // post, with -1 in the other two slots.
                            RuleBackupDataGridIndexData<long> mdl = new RuleBackupDataGridIndexData<long>(model.Key, id, -1, -1);
                            AddBindingIndex(mdl, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        BidShenmaLog.Common.Print.Error(ColumnName.KeywordPlanDataTask_185, ex);
                    }
                });

            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error(ColumnName.KeywordPlanDataTask_185, ex);
            }
            finally
            {
                // Runs even after an exception, so while the tag is still current the UI always
                // gets the completion refresh, possibly with a partial index.
                try
                {
                    //如果结束了，标记绑定所有数据成功
                    if (model.Tag == model.CurrentTag)
                    {
                        AddBindingIndex(null, true);
                    }
                }
                catch (Exception ex)
                {

                    BidShenmaLog.Common.Print.Error(ColumnName.KeywordPlanDataTask_185, ex);
                }
            }


        }

        /// <summary>
        /// 数据库异步绑定
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        public static void AsyncGetBindingDataIndex(DBKey key, string backupuuid, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group)
        {
            // Everything below runs under lockkey, because BindingDataIndex may be touched from
            // other threads.
            try
            {
                lock (lockkey)
                {
                    // The query is built from SourceWheres, which keeps the filter the current
                    // index was built with.
                    SourceWheres = wheres;
                    BindingDataIndex.Clear();
                    GridClearMateInfo?.Invoke();
                    // Sends busy only when a handler exists, and records it so that
                    // ResetBindingIndex or AddBindingIndex sends the matching false.
                    if (GridUpdateBusy != null)
                    {
                        NeedCancelSelectChange = true;
                        GridUpdateBusy(true);
                    }

                    // Applies the collation chosen by CustomSortType to the sort objects in place
                    // before they are turned into SQL.
                    PriSetSortType(sorts, CustomSortType);
                    BindingDataIndex.Clear();

                    // With no database key nothing is queued, although the grid has already been
                    // cleared above.
                    if (key == null || string.IsNullOrEmpty(key.Key))
                        return;
                    DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                    // The select returns the keyword ids that LoadBindingIndex reads. sqlText is
                    // passed to AddTask empty.
                    ICommand fulltextKeySelectCommand = mDKRulesBackupDetail.GetSelectBidKeyCommand(conn, SourceWheres, sorts, group, null);
                    List<string> sqlText = new List<string>();

                    // The reader thread must be assigned before AddTask queues the command.
                    // AdditionalConditions stores the backup id that LoadDataByPost later
                    // pattern-matches out.
                    BindingDataTask.DataReaderThread = LoadBindingIndex;
                    BindingDataIndex.AdditionalConditions = backupuuid;
                    BindingDataTask.AddTask(key, fulltextKeySelectCommand, sqlText);
                }


            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定数据增加删除
        /// </summary>
        /// <param name="addDatas"></param>
        /// <param name="deleteuuids"></param>
        public static void BindingDataAddDelete(DBKey key, List<RuleBackupDataGridIndexData<long>> addDatas, List<long> deleteuuids)
        {
            // New ids are put at the front first, then each deleted id is removed from both the
            // index and the selection map, and the UI is asked to refresh.
            try
            {
                //先添加，再处理删除
                BindingDataIndex.AddFirst(addDatas);
                foreach (var d in deleteuuids)
                {
                    BindingDataIndex.Remove(d);
                    if (SelectIndexDic.ContainsKey(d))
                    {
                        int value = 0;
                        SelectIndexDic.TryRemove(d, out value);
                    }
                }
                //更新绑定数据
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }
        }

        /// <summary>
        /// 绑定数据更新
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            // key is not used here. The method only raises GridUpdateData, and failures in the UI
            // handler are logged rather than thrown.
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
        /// 获取指定位置，指定数据量的数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>

        public static ObservableCollection<object> LoadDataByPost(int start, int count)
        {
            // Returns the rows at the inclusive index positions start through start + count - 1,
            // in index order.
            ObservableCollection<object> dbdata = new ObservableCollection<object>();
            try
            {
                // Cleared first, so only the current window stays referenced, and GetDisplayData
                // returns null for any row outside it.
                displayDataDic.Clear();

                Dictionary<long, int> dicpost = new Dictionary<long, int>();

                List<long> listids = new List<long>();

                // Example: start 100 and count 50 give end 149, which needs at least 150 indexed
                // ids. With fewer, an empty collection is returned rather than a partial page.
                int end = start + count - 1;

                //冲洪获取缓存队列元素
                if (end < BindingDataIndex.GetCount())
                    listids = BindingDataIndex[start, end];
                // dicpost maps each keyword id to its absolute grid position, for example id at
                // listids[0] → 100. A duplicate id would make Add throw, which the catch turns
                // into an empty result.
                if (listids != null && listids.Count > 0)
                {
                    for (int i = 0; i < listids.Count; i++)
                        dicpost.Add(listids[i], start + i);
                }
                else
                    return new ObservableCollection<object>();

                // Without the backup id stored by AsyncGetBindingDataIndex, there is nothing to
                // query.
                if (BindingDataIndex.AdditionalConditions == null ||
                        !(BindingDataIndex.AdditionalConditions is string backupuuid))
                    return new ObservableCollection<object>();

                List<MKRulesBackupDetail> tempdata = new List<MKRulesBackupDetail>();
                // The database key comes from the index itself, so rows come from the same
                // database the ids were read from.
                tempdata = GetListByKeywordIds(BindingDataIndex.indexKey, backupuuid, listids);
                if (tempdata.Count > 0)
                {
                    // Database order does not follow grid order, so rows are re-sorted by their
                    // position in dicpost. An id missing from dicpost would get -1 and sort first.
                    tempdata.Sort((xm, ym) =>
                    {
                        int post = -1, postx = -1, posty = -1;
                        if (dicpost.TryGetValue(xm.KeywordID, out post)) postx = post;
                        if (dicpost.TryGetValue(ym.KeywordID, out post)) posty = post;
                        if (postx > posty)
                            return 1;
                        if (postx < posty)
                            return -1;
                        return 0;
                    });
                }

                // Each row is cached under its keyword id so that GetDisplayData can return the
                // same instance the grid shows.
                foreach (MKRulesBackupDetail item in tempdata)
                {
                    //添加缓存强引用
                    displayDataDic[item.KeywordID] = item;

                    dbdata.Add(item);
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }

            return dbdata;
        }

        /// <summary>
        /// 获取绑定的数据
        /// </summary>
        /// <param name="keyowrdid"></param>
        /// <returns></returns>
        public static MKRulesBackupDetail GetDisplayData(long keyowrdid)
        {
            // Looks only in the current window cached by LoadDataByPost. A keyword outside it
            // gives null.
            if (displayDataDic == null)
                return null;
            MKRulesBackupDetail mdl;
            if (displayDataDic.TryGetValue(keyowrdid, out mdl))
                return mdl;
            else
                return null;
        }

        #endregion

        /// <summary>
        /// 设置排序类型
        /// </summary>
        private static void PriSetSortType(List<SqlSort> sorts, SortType sortype)
        {
            // An empty or null list falls back to SourceLoadSorts. The reassignment is local, so
            // the caller's reference is not changed, only the objects it holds.
            if (sorts == null || sorts.Count == 0)
            {
                sorts = SourceLoadSorts;
            }

            if (sorts != null && sorts.Count > 0)
            {
                for (int i = 0; i < sorts.Count(); i++)
                {
                    switch (sortype)
                    {
                        // None maps to binary, Length to NoCaseLen and Pinyin to Chinese
                        // collation. Any other SortType leaves each Collate as it was.
                        case SortType.None: sorts[i].Collate = Collate.Binary; break;
                        case SortType.Length: sorts[i].Collate = Collate.NoCaseLen; break;
                        case SortType.Pinyin: sorts[i].Collate = Collate.Chinese; break;
                    }
                }

            }
        }

        /// <summary>
        /// 获取索引
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static List<long> GridGetIndexByPost(int begin, int end)
        {
            // The range is inclusive, as in LoadDataByPost. The index must hold more than end ids,
            // otherwise the list comes back empty.
            try
            {
                List<long> listids = new List<long>();
                // 冲洪获取缓存队列元素
                if (BindingDataIndex != null && BindingDataIndex.GetCount() > end)
                {

                    listids = BindingDataIndex[begin, end];
                    return listids;
                }

                return listids;

            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);

                return new List<long>();
            }
        }


        /// <summary>
        /// 清空绑定数据
        /// </summary>
        public static void BindingDataClear()
        {
            // Full reset: restores the threshold, drops queued tasks, the filter, the index and
            // the window cache, then tells the UI to clear and refresh. SelectIndexDic is left as
            // it is.
            try
            {
                LoadTagCount = DefaultLoadTagCount;
                NeedCancelSelectChange = false;
                BindingComplate = false;
                BindingDataTask.ClearTask();
                SourceWheres = null;
                BindingDataIndex.Clear();
                displayDataDic.Clear();
                GridClearMateInfo?.Invoke();
                GridUpdateData?.Invoke();
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error(ex);
            }

        }


        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="dataGridIndex"></param>
        /// <returns></returns>
        public static RuleBackupDataGridDicData ConvertToDicData(DataGridIndexDataBase<long> dataGridIndex)
        {
            // Passed to the BindingDataIndex constructor to turn an index entry into its
            // dictionary form.
            RuleBackupDataGridDicData outdata = new RuleBackupDataGridDicData();
            outdata.ConvertToDataGridDicData(dataGridIndex);
            return outdata;
        }


        public static RuleBackupDataGridIndexData<long> ConvertToIndexData(DBKey dbKey, long post, long parentid, long id)
        {

            // The other converter given to BindingDataIndex. The arguments go straight into the
            // constructor in the same order.
            return new RuleBackupDataGridIndexData<long>(dbKey, post, parentid, id);
        }




    }
}
