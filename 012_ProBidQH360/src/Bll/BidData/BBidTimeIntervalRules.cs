/*
 * Reads and rewrites the time-interval rules stored per keyword ID in a SQLite database chosen by
 * a DBKey. It uses query, delete and insert helpers from the base class and a connection obtained
 * from ManagerConnection. Interval bounds are compared against the current local time expressed as
 * a minute of the day. A rule covers a minute when its IntervalStart is less than or equal to it
 * and its IntervalEnd is greater, so the end minute is excluded. UpdateBidTimeIntervalRules
 * replaces a set of keywords' rules by deleting them and then calling AutoInsert with one copy of
 * each rule per keyword. The other methods read rules back as model lists, as lists grouped by
 * keyword, or as yes/no checks on the current time.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using static Pro.BidSqlite.DBLog.DBSqliteLog;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// MBidTimeIntervalRules操作BLL
    /// </summary>
    public class BBidTimeIntervalRules : BBidTimeIntervalRulesBase
    {
        /// <summary>
        /// 根据关键词ID获取平域规则list
        /// </summary>
        /// <param name="dbkey">DBKey</param>
        /// <param name="kwid">关键词ID</param>
        /// <returns>NULL异常；List平域规则</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MBidTimeIntervalRules> GetIntervalRulesByKwId(DBKey dbkey, long kwid)
        {
            // Single equality filter on KeywordID with no sort given, so the rules come back in
            // whatever order the query yields.
            return GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.等于,
                    Value = kwid
                }
            });
        }

        /// <summary>
        /// 修改平域规则
        /// </summary>
        /// <param name="key">DBkey</param>
        /// <param name="kwids">多个关键词ID</param>
        /// <param name="rules">修改的平域规则</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateBidTimeIntervalRules(DBKey key, List<long> kwids, List<MBidTimeIntervalRules> rules)
        {
            // A null rule list is rejected before anything is deleted, so existing rules stay as
            // they are; an empty list, by contrast, goes on to clear them.
            if (rules == null)
                return false;
            List<MBidTimeIntervalRules> mrules = new List<MBidTimeIntervalRules>();
            // Removes every stored rule whose KeywordID is in kwids. This runs before any insert,
            // so when AutoInsert later returns false, the old rules for these keywords have
            // already been deleted.
            var state = Delete(key, new List<SqlWhere>
            {
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.包含于,
                    Value = kwids.ToArray()
                }
            });
            if (!state)
                return false;
            // An empty rule list ends here with true, leaving the listed keywords with no rules at
            // all.
            if (rules.Count <= 0)
                return true;

            foreach (var rule in rules)
            {
                foreach (var kwid in kwids)
                {
                    // KeywordID is set on the copy, not on rule itself, so each inserted row
                    // carries its own keyword. For example, 2 rules and 3 keyword IDs give 6 rows
                    // to insert.
                    var t = rule.Copy();
                    t.KeywordID = kwid;
                    mrules.Add(t);
                }
            }
            // The insert result becomes the method's result; no callback or cancel object is
            // passed.
            state = AutoInsert(key, mrules);
            return state;

            
        }

        #region 自动  增加 修改 删除
        /// <summary>
        /// 批量自动增加
        /// </summary>
        /// <param name="dbKey">key</param>
        /// <param name="mBidTimeIntervalRuless">数据列表List</param>
        /// <param name="callback">回调方法</param>
        /// <param name="cancle">取消通知</param>
        /// <returns>NULL异常；True成功；False失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AutoInsert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null , MDBTaskCancle cancle = null)
        {
            try
            {
                // Null or empty input counts as success: the callback, if any, gets a success
                // event with AllCount 0, and no connection is requested.
                if (mBidTimeIntervalRuless == null || !(mBidTimeIntervalRuless.Count > 0))
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent
                                            {
                                                State = EQueryState.成功,
                                                AllCount = 0
                                            });
                    return true;
                }
                // All insert commands are built first and then executed together by SynchroExec on
                // the same connection.
                List<ICommand> cmds = new List<ICommand>();
                var cn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var model in mBidTimeIntervalRuless)
                {
                    // Cancellation is checked once per model while commands are being built. A
                    // cancel here returns false before any command has run, and the event reports
                    // the full input count as AllCount.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent
                                            {
                                                State = EQueryState.取消,
                                                AllCount = mBidTimeIntervalRuless.Count
                                            });
                        return false;
                    }

                    var cmd = mDBidTimeIntervalRules.GetAutoInsertCommand(cn, model);
                    cmds.Add(cmd);
                }
                // Executes the collected commands and hands on the callback and cancel object, so
                // any further progress, cancel and outcome reporting comes from SynchroExec.
                return mDBidTimeIntervalRules.SynchroExec(cn, cmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // An exception while building or running the commands is reported to the callback
                // as the exception state with AllCount 0, then logged and turned into false.
                if (callback != null)
                    callback(new DBNonQueryEvent
                                        {
                                            State = EQueryState.异常,
                                            AllCount = 0
                                        });
                BLL.Print.Error("BBidBackupOperate.AutoInsert", ex);
                return false;
            }
        }
        #endregion

        #region 查询平域规则 by keys 列表运行 规则时间段
        /// <summary>
        /// Passes the filters, sorting, grouping, limit and column list unchanged to the data layer
        /// and returns its run-time interval rules; an exception is logged and yields null rather
        /// than an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Bidding.Model.MBidRunTimeIntervalRule> GetRunIntervalRuleList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidTimeIntervalRules[] columns)
        {
            try
            {
                var cn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidTimeIntervalRules.GetRunIntervalRuleList(cn, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("BBidTimeIntervalRules.GetRunIntervalRuleList", ex);
                return null;
            }
        }
        #endregion


        /// <summary>
        /// 关键词指定时段上下线规则处理
        /// </summary>
        /// <param name="kwid">关键词ID</param>
        /// <param name="startDate">配置开始时间</param>
        /// <param name="endDate">配置结束时间</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HaveIRByKwAndContainCTime(DBKey dbkey, long kwid, DateTime startDate, DateTime endDate, out MBidTimeIntervalRules intervalRule)
        {
            intervalRule = null;
            // Now is read once and used both for the date-range check and for the minute of day,
            // so the two agree.
            var dt = DateTime.Now;
            // Outside the configured range, inclusive at both ends, the method returns false
            // without querying, and intervalRule stays null.
            if (dt < startDate || dt > endDate)
                return false;
            // Minute of day from 0 to 1439 with seconds ignored. At 14:35:59 this is 14*60+35 =
            // 875, so a rule from 840 to 900 matches, while one ending at 875 does not.
            var min = dt.Hour * 60 + dt.Minute;
            // The three conditions are joined with and: same keyword, start at or before the
            // minute, and end after it.
            var vm = GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.等于,
                    Value = kwid,
                    Connection = ConnectionSign.and
                },
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.IntervalStart.ToString(),
                    Search = SearchSign.小于等于,
                    Value = min,
                    Connection = ConnectionSign.and
                },
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.IntervalEnd.ToString(),
                    Search = SearchSign.大于,
                    Value = min,
                    Connection = ConnectionSign.and
                }
            }, null, null, null);
            if (vm == null || vm.Count <= 0)
                return false;
            // No sort is given, so when several rules cover the minute, the one returned is simply
            // the first row the query yields.
            intervalRule = vm[0];
            return true;
        }


        /// <summary>
        /// 关键词指定时段上下线规则处理
        /// </summary>
        /// <param name="kwids">关键词ID集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAllNotContainCurrTimeInterval(DBKey dbkey, List<long> kwids)
        {
            // An empty ID list returns false, the same answer as when some keyword is inside an
            // interval.
            if (kwids.Count == 0)
                return false;
            var dt = DateTime.Now;
            var min = dt.Hour * 60 + dt.Minute;
            // Same covering-interval test as HaveIRByKwAndContainCTime, but over all given
            // keywords at once and without a date-range check. Only the KeywordID column is
            // fetched, since only whether any row exists matters.
            var vm = GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.包含于,
                    Value = kwids.ToArray(),
                    Connection = ConnectionSign.and
                },
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.IntervalStart.ToString(),
                    Search = SearchSign.小于等于,
                    Value = min,
                    Connection = ConnectionSign.and
                },
                new SqlWhere()
                {
                    ColumnName = EBidTimeIntervalRules.IntervalEnd.ToString(),
                    Search = SearchSign.大于,
                    Value = min,
                    Connection = ConnectionSign.and
                }
            }, null, null, null, EBidTimeIntervalRules.KeywordID);
            // True means no given keyword has a rule covering the current minute; a null result
            // from GetList is also read as none found.
            if (vm == null || vm.Count == 0)
                return true;
            return false;
        }


        /// <summary>
        /// 根据关键ID查询平域时间段
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static Bidding.Model.RuleTimeIntervals GetIntervalByKwId(DBKey dbKey, long kwid)
		{
			// Fetches only start, end and ID, sorted numerically ascending by IntervalStart, so
			// the intervals come out in time order. For starts 600, 60 and 120, a numeric sort
			// gives 60, 120, 600, where a text sort would give 120, 60, 600.
			var list = GetList(dbKey, new List<SqlWhere>()
			{
				new SqlWhere()
				{
					ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
					Search = SearchSign.等于,
					Value = kwid
				}
			}, new List<SqlSort>()
			{
				new SqlSort()
				{
					ColumnName = EBidTimeIntervalRules.IntervalStart.ToString(),
					Collate = Collate.数字,
					Order = Order.升序
				}
			}, null, null,
			EBidTimeIntervalRules.IntervalStart, EBidTimeIntervalRules.IntervalEnd, EBidTimeIntervalRules.IntervalID);
			// Intervals is set to a list before filling, so it is empty rather than null when the
			// keyword has no rules.
			var m = new Bidding.Model.RuleTimeIntervals();
			m.Intervals = new List<Bidding.Model.TimeInterval>();
			foreach (var model in list)
				m.Intervals.Add(new Bidding.Model.TimeInterval() { IntervalStart = model.IntervalStart, IntervalEnd = model.IntervalEnd, IntervalID =model.IntervalID});
			return m;
		}

        /// <summary>
        /// 根据关键词IDs 查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MBidTimeIntervalRules> GetTimeIntervalRulesByKwIds(DBKey dbKey, List<long> kwids)
        {
            // Uses the 包含于 filter with the IDs as an array, the same filter
            // UpdateBidTimeIntervalRules uses for its delete, so the rules of all listed keywords
            // come back in one query.
            var list = GetList(dbKey, new List<SqlWhere>()
			{
				new SqlWhere()
				{
					ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
					Search = SearchSign.包含于,
					Value = kwids.ToArray()
				}
			});
            return list;
        }




        /// <summary>
        /// 根据关键词ID查询所有平域时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MBidTimeIntervalRules> GetTimeIntervalRulesByKwId(DBKey dbKey, long kwid)
        {
            var list = GetList(dbKey, new List<SqlWhere>()
			{
				new SqlWhere()
				{
					ColumnName = EBidTimeIntervalRules.KeywordID.ToString(),
					Search = SearchSign.等于,
					Value = kwid
				}
			});
            return list;
        }

        /// <summary>
        /// 根据关键词IDs　获取词对应平域信息
        /// </summary>
        /// <returns>词平域信息字典</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<long, List<BidTimeIntervalUploadItem>> GetDicTimeIntervalItemsByKwIds(DBKey dbKey, List<long> kwids)
        {
            // Groups the rules by KeywordID, converting each one to an upload item. Keywords with
            // no rules get no key, so lookups should check for the key first. For example, rows
            // for keywords 7, 9, 7 give {7: two items, 9: one item}, with each list in query
            // order.
            var list = GetTimeIntervalRulesByKwIds(dbKey, kwids);
            Dictionary<long, List<BidTimeIntervalUploadItem>> dicIntervalRules = new Dictionary<long, List<BidTimeIntervalUploadItem>>();
            foreach (var model in list)
            {
                if (dicIntervalRules.ContainsKey(model.KeywordID))
                {
                    dicIntervalRules[model.KeywordID].Add(model.ConvertToIntervalItem());
                }
                else
                {
                    dicIntervalRules.Add(model.KeywordID, new List<BidTimeIntervalUploadItem>() { model.ConvertToIntervalItem() });
                }
            }
            return dicIntervalRules;

        }


        /// <summary>
        /// 根据关键词ID获取词对应平域信息
        /// </summary>
        /// <param name="kwid">词ID</param>
        /// <returns>平域信息字典</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BidTimeIntervalUploadItem> GetDicTimeIntervalItemsByKwId(DBKey dbKey, long kwid)
        {
            var list = GetTimeIntervalRulesByKwId(dbKey, kwid);
            // A null from the query is replaced by an empty list, so callers are not handed null
            // by this step.
            if (list == null)
                return new List<BidTimeIntervalUploadItem>();
            List<BidTimeIntervalUploadItem> dicIntervalRules = new List<BidTimeIntervalUploadItem>();
            foreach (var model in list)
            {
                dicIntervalRules.Add(model.ConvertToIntervalItem());
            }
            return dicIntervalRules;

        }


        /// <summary>
        /// 根据关键词IDs　获取词对应平域信息
        /// </summary>
        /// <returns>词平域信息字典</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<long, List<MBidTimeIntervalRules>> GetDicTimeIntervalRulesByKwIds(DBKey dbKey, List<long> kwids)
        {
            // Same grouping as GetDicTimeIntervalItemsByKwIds, but keeps the rule models as they
            // are instead of converting them.
            var list = GetTimeIntervalRulesByKwIds(dbKey, kwids);
            Dictionary<long, List<MBidTimeIntervalRules>> dicIntervalRules = new Dictionary<long, List<MBidTimeIntervalRules>>();
            foreach (var model in list)
            {
                if (dicIntervalRules.ContainsKey(model.KeywordID))
                {
                    dicIntervalRules[model.KeywordID].Add(model);
                }
                else
                {
                    dicIntervalRules.Add(model.KeywordID, new List<MBidTimeIntervalRules>() { model });
                }
            }
            return dicIntervalRules;

        }



        #region 查询当前时间包含的关键词

        /// <summary>
        /// 查询关键ID包含的
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<long> CheckInIntervalKeywords(DBKey dbKey, List<long> wckwids)
        {
            var dt = DateTime.Now;
            // Minute of day, computed before the try. The data layer receives it together with the
            // keyword IDs and returns the IDs it selects.
            var min = dt.Hour * 60 + dt.Minute;
            try
            {
                var cn = ManagerConnection.GetSQLiteConnection(dbKey);
                var list = mDBidTimeIntervalRules.CheckInIntervalKeywords(cn, wckwids, min);

                return list;
            }
            catch (Exception ex)
            {
                BLL.Print.Error("BBidTimeIntervalRules.CheckInIntervalKeywords", ex);
                // On any exception the error is logged and null is returned, so callers need to
                // tell null apart from an empty list.
                return null;
            }
        }

        #endregion

    }
}
