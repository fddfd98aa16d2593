/*
 * Reads and writes per-keyword time-interval rules in the SQLite database selected by a DBKey,
 * building SqlWhere filters on KeywordID, IntervalStart and IntervalEnd for the inherited GetList
 * and Delete. Current-time checks turn the local clock into a minute of the day (Hour * 60 +
 * Minute) and compare it against the interval columns. Replacing a keyword set's rules deletes its
 * rows first and then rebuilds them through AutoInsert, which queues one insert command per rule
 * and runs them together. Other methods reshape query results into upload items, interval lists or
 * dictionaries keyed by KeywordID. The wrapper methods catch exceptions, log them and return null
 * or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Business layer over the interval-rules table; GetList, Delete and mDBidTimeIntervalRules are
    /// used unqualified, so they come from the base class.
    /// </summary>
    public class BBidTimeIntervalRules : BBidTimeIntervalRulesBase
    {
        /// <summary>
        /// 通过关键词Id查询
        /// </summary>
        /// <param name="kwid"></param>
        /// <returns></returns>
        public static List<MBidTimeIntervalRules> GetIntervalRulesByKwId(DBKey dbkey, long kwid)
        {
            return GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.Equal,
                    Value = kwid
                }
            });
        }

        /// <summary>
        /// 更新关键词的时段规则
        /// </summary>
        /// <param name="key"></param>
        /// <param name="kwids">关键词ID列表
        /// </param>
        /// <returns></returns>
        public static bool UpdateBidTimeIntervalRules(DBKey key, List<long> kwids, List<MBidTimeIntervalRules> rules)
        {
            // A null rules list returns false before anything is deleted, whereas an empty list
            // clears the keywords' existing rows and returns true.
            if (rules == null) return false;
            List<MBidTimeIntervalRules> intervalRules = new List<MBidTimeIntervalRules>();

            // 先删除掉此关键词列表的数据
            var ret = BBidTimeIntervalRulesBase.Delete(key, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.In,
                    Value = kwids.ToArray()
                }
            });
            // Insertion only happens after the delete succeeds, so a failed delete leaves the old
            // rows in place and returns false.
            if (!ret) return false;
            if (rules.Count <= 0) return true;
            // Builds the cross product of rules and keywords: 2 rules and 3 kwids give 6 rows,
            // each a Copy() of its rule with KeywordID set to that keyword.
            foreach (var region in rules)
            {
                foreach (var kwid in kwids)
                {
                    var item = region.Copy();
                    item.KeywordID = kwid;
                    intervalRules.Add(item);
                }
            }
            return AutoInsert(key, intervalRules);
        }

        /// <summary>
        /// Returns true with a Complete event (AllCount 0) for a null or empty list. Otherwise it
        /// builds every insert command on a single connection before executing any of them through
        /// SynchroExec.
        /// </summary>
        public static bool AutoInsert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                var commands = new List<ICommand>();
                var con = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mCmd in mBidTimeIntervalRuless)
                {
                    // Cancellation is checked before each command is built. If it is set, nothing
                    // has run yet, so the method reports Cancle with the full item count and
                    // returns false.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mBidTimeIntervalRuless.Count });
                        return false;
                    }

                    var comm = mDBidTimeIntervalRules.GetAutoInsertCommand(con, (MBidTimeIntervalRules)mCmd);
                    commands.Add(comm);
                }

                return mDBidTimeIntervalRules.SynchroExec(con, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                // On any exception the callback receives Error with AllCount 0, and the method
                // returns false after logging.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules.AutoInsert:", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取 Rule界面 的 时间段 显示，已剔除了删除的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MBidRunTimeIntervalRule> GetRunIntervalRuleList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,
            params ColumnName.EBidTimeIntervalRules[] columns)
        {
            // Delegates to the data layer on the key's connection. An exception is logged and
            // yields null, so callers must treat null separately from an empty list.
            try
            {
                var con = ManagerConnection.GetSQLiteConnection(key);
                var list = mDBidTimeIntervalRules.GetRunIntervalRuleList(con, wheres, sorts, group, limit, columns);
                return list;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules.GetCountIntervalRuleList:", ex);
                return null;
            }
        }

        /// <summary>
        /// 判断一个关键词某个时间点是否包含 分时折扣 规则中
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="kwid"></param>
        /// <param name="intervalRule"></param>
        /// <returns></returns>
        public static bool HaveIRByKwAndContainCTime(DBKey dbkey, long kwid, DateTime startDate, DateTime endDate, out MBidTimeIntervalRules intervalRule)
        {
            intervalRule = null;
            // The current instant is compared with startDate and endDate. If it falls before the
            // start or after the end, the method returns false without querying, and intervalRule
            // stays null.
            var currTime = DateTime.Now;
            if (currTime < startDate || currTime > endDate)
                return false;
            // Minute of the day used for matching: at 14:35 this is 14 * 60 + 35 = 875, which is
            // compared with IntervalStart using LP and with IntervalEnd using RP.
            var minutes = currTime.Hour * 60 + currTime.Minute;
            var rules = GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search=SearchSign.Equal,
                    Value=kwid,
                    Connection=ConnectionSign.AND
                },
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.IntervalStart.ToString(),
                    Search=SearchSign.LP,
                    Value=minutes,
                    Connection=ConnectionSign.AND
                },
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.IntervalEnd.ToString(),
                    Search=SearchSign.RP,
                    Value=minutes,
                    Connection=ConnectionSign.AND
                }
            });
            if (rules == null || rules.Count <= 0)
                return false;
            // When several rows match, the first row GetList returns is used. No sort is given, so
            // that is whichever row the query yields first.
            intervalRule = rules[0];
            return true;
        }

        /// <summary>
        /// 判断关联中的所有关键词的时间点都不包含当前时间点 -因为已关联即Kwids至少是一个元素
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="kwids"></param>
        /// <returns></returns>
        public static bool IsAllNotContainCurrTimeInterval(DBKey dbkey, List<long> kwids)
        {
            // An empty keyword list returns false, not true, so an empty association never counts
            // as "all outside the interval".
            if (kwids.Count == 0) return false;
            var currTime = DateTime.Now;
            var minutes = currTime.Hour * 60 + currTime.Minute;
            // Only KeywordID is selected, because the method needs to know whether any row
            // matches, not its contents.
            var rules = GetList(dbkey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search=SearchSign.In,
                    Value=kwids.ToArray(),
                    Connection=ConnectionSign.AND
                },
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.IntervalStart.ToString(),
                    Search=SearchSign.LP,
                    Value=minutes,
                    Connection=ConnectionSign.AND
                },
                new SqlWhere()
                {
                    ColumnName=ColumnName.EBidTimeIntervalRules.IntervalEnd.ToString(),
                    Search=SearchSign.RP,
                    Value=minutes,
                    Connection=ConnectionSign.AND
                }
            },
            columns: new[] { ColumnName.EBidTimeIntervalRules.KeywordID }
            );
            // True when no keyword in the set has a rule covering the current minute; any single
            // match makes the result false.
            if (rules == null || rules.Count == 0)
                return true;
            return false;
        }

        /// <summary>
        /// 通过关键词Id查询时段明细
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="kwid">关键词ID
        /// </param>
        /// <returns></returns>
        public static Bidding.Model.RuleTimeIntervals GetIntervalByKwId(DBKey dbKey, long kwid)
        {
            // Loads only IntervalStart, IntervalEnd and IntervalID, sorted ascending by
            // IntervalStart, so the returned Intervals keep that order.
            var intervalRules = GetList(dbKey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.Equal,
                    Value = kwid
                }
            },
            new List<SqlSort>()
            {
                new SqlSort()
                {
                    Collate=Collate.CollateNocase,
                    ColumnName=ColumnName.EBidTimeIntervalRules.IntervalStart.ToString(),
                    Order=Order.ASC
                }
            }, columns: new[] { ColumnName.EBidTimeIntervalRules.IntervalStart
            ,ColumnName.EBidTimeIntervalRules.IntervalEnd,ColumnName.EBidTimeIntervalRules.IntervalID});

            // Intervals is always a new list, so a keyword without rules yields an empty list
            // rather than null.
            RuleTimeIntervals tir = new RuleTimeIntervals();
            tir.Intervals = new List<TimeInterval>();
            foreach (var interval in intervalRules)
                tir.Intervals.Add(new TimeInterval() { IntervalStart = interval.IntervalStart, IntervalEnd = interval.IntervalEnd, IntervalID = interval.IntervalID });
            return tir;
        }

        /// <summary>
        /// 通过关键词Id列表查询，关键词必须在同一个数据库文件
        /// </summary>
        /// <param name="kwids"></param>
        /// <returns></returns>
        public static List<MBidTimeIntervalRules> GetTimeIntervalRulesByKwIds(DBKey dbKey, List<long> kwids)
        {
            // kwids go into one IN filter on the single connection for dbKey, so every keyword
            // must be in that database file.
            return GetList(dbKey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.In,
                    Value = kwids.ToArray()
                }
            });
        }

        /// <summary>
        /// 通过关键词Id查询
        /// </summary>
        /// <param name="kwid"></param>
        /// <returns></returns>
        public static List<MBidTimeIntervalRules> GetTimeIntervalRulesByKwId(DBKey dbKey, long kwid)
        {
            return GetList(dbKey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidTimeIntervalRules.KeywordID.ToString(),
                    Search = SearchSign.Equal,
                    Value = kwid
                }
            });
        }

        public static List<BidTimeIntervalUploadItem> GetDicTimeIntervalItemsByKwId(DBKey dbKey, long kwid)
        {
            var rules = GetTimeIntervalRulesByKwId(dbKey, kwid);
            // A null query result becomes an empty list, so callers get no null here.
            if (rules == null) return new List<BidTimeIntervalUploadItem>();
            var items = new List<BidTimeIntervalUploadItem>();
            foreach (var rule in rules)
                items.Add(rule.ConvertToIntervalItem());
            return items;
        }

        /// <summary>
        /// Groups rules by KeywordID, converting each one with ConvertToIntervalItem. Keywords with
        /// no rules are left out of the dictionary rather than mapped to an empty list.
        /// </summary>
        public static Dictionary<long, List<BidTimeIntervalUploadItem>> GetDicTimeIntervalItemsByKwIds(DBKey dbKey, List<long> kwids)
        {
            var rules = GetTimeIntervalRulesByKwIds(dbKey, kwids);
            var dicItems = new Dictionary<long, List<BidTimeIntervalUploadItem>>();
            foreach (var rule in rules)
            {
                // Within each keyword, items follow the order the rows were returned, because each
                // one is appended as it is read.
                if (dicItems.ContainsKey(rule.KeywordID))
                    dicItems[rule.KeywordID].Add(rule.ConvertToIntervalItem());
                else
                    dicItems.Add(rule.KeywordID, new List<BidTimeIntervalUploadItem>() { rule.ConvertToIntervalItem() });
            }
            return dicItems;
        }

        /// <summary>
        /// Same grouping as GetDicTimeIntervalItemsByKwIds, but it keeps the MBidTimeIntervalRules
        /// rows unconverted.
        /// </summary>
        public static Dictionary<long, List<MBidTimeIntervalRules>> GetDicTimeIntervalRulesByKwIds(DBKey dbKey, List<long> kwids)
        {
            var rules = GetTimeIntervalRulesByKwIds(dbKey, kwids);
            var dicItems = new Dictionary<long, List<MBidTimeIntervalRules>>();
            foreach (var rule in rules)
            {
                if (dicItems.ContainsKey(rule.KeywordID))
                    dicItems[rule.KeywordID].Add(rule);
                else
                    dicItems.Add(rule.KeywordID, new List<MBidTimeIntervalRules>() { rule });
            }
            return dicItems;
        }

        /// <summary>
        /// 检测所有 故障诊断 中的关键词，当前时间，是否在设置的分时折扣时间范围内
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wckwids"></param>
        /// <returns></returns>
        public static List<long> CheckInIntervalKeywords(DBKey dbKey, List<long> wckwids)
        {
            // The minute of the day is taken once, before the query, so every keyword is checked
            // against the same value (e.g. 09:05 gives 545).
            var now = DateTime.Now;
            var minutes = now.Hour * 60 + now.Minute;
            try
            {
                // Data-layer errors are logged and turned into a null result instead of an empty
                // list.
                var con = ManagerConnection.GetSQLiteConnection(dbKey);
                var list = mDBidTimeIntervalRules.CheckInIntervalKeywords(con, wckwids, minutes);
                return list;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules.GetCountIntervalRuleList:", ex);
                return null;
            }
        }
    }
}
