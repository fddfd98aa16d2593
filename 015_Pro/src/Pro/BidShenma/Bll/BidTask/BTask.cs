using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Model.BidTask;
using Pro.BidSqlite;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Bll.BidTask
{
    /// <summary>
    /// 竞价任务：每个启动竞价的关键词在账户数据库的 [Task] 表中有一行（ready 等待出价，runing 正在出价）。
    /// 单次出价的关键词出价一次后任务结束；循环出价的关键词出价后按规则的间隔重新排队（Count 为已出价的次数加一）。
    /// </summary>
    public class BTask
    {
        private static readonly DBSqliteManager db = new DBSqliteManager();

        /// <summary>关键词竞价数据所在的数据库（按账户）。</summary>
        public static DBKey AccountKey(long accountId)
        {
            return new DBKey { Type = DBType.日志账号, Key = accountId.ToString() };
        }

        private static DataTable Query(DBKey key, string sql, params SQLiteParameter[] parameters)
        {
            SQLiteConnection conn = BidDataSchema.Open(key);
            if (conn == null) return new DataTable();
            return db.ExecuteDataTable(conn, new ICommand { Connection = conn, SqlText = sql, Parameters = parameters }) ?? new DataTable();
        }

        private static bool Execute(DBKey key, string sql, params SQLiteParameter[] parameters)
        {
            SQLiteConnection conn = BidDataSchema.Open(key);
            if (conn == null) return false;
            return db.SynchroExec(conn, new ICommand { Connection = conn, SqlText = sql, Parameters = parameters });
        }

        private static string InList(IEnumerable<long> ids, out SQLiteParameter[] parameters)
        {
            parameters = ids.Select((id, i) => new SQLiteParameter("@p" + i, id)).ToArray();
            return "(" + string.Join(",", parameters.Select(p => p.ParameterName)) + ")";
        }

        private static MTask ToTask(DataRow row)
        {
            return new MTask
            {
                Taskuuid = Convert.ToString(row["Taskuuid"]),
                KeywordId = Convert.ToInt64(row["KeywordId"]),
                Keyword = Convert.ToString(row["Keyword"]),
                AccountId = Convert.ToInt64(row["AccountId"]),
                Priority = (EPriority)Convert.ToInt32(row["Priority"]),
                BeginTime = Convert.ToDateTime(row["BeginTime"]),
                EndTime = row["EndTime"] is DBNull ? DateTime.MinValue : Convert.ToDateTime(row["EndTime"]),
                Status = (ECompleteStatus)Convert.ToInt32(row["Status"]),
                Count = Convert.ToInt32(row["Count"])
            };
        }

        /// <summary>出价方式是否为循环出价（否则出价一次即结束）。</summary>
        public static bool IsLoop(EBiddingWays ways)
        {
            return ways == EBiddingWays.Loop || ways == EBiddingWays.循环出价 || ways == EBiddingWays.TimeInterval
                || ways == EBiddingWays.分时出价 || ways == EBiddingWays.分时移动出价;
        }

        /// <summary>账户的任务（status 为空时全部）。</summary>
        public static List<MTask> GetList(DBKey key, params ECompleteStatus[] status)
        {
            SQLiteParameter[] p = new SQLiteParameter[0];
            string where = status == null || status.Length == 0 ? string.Empty : " WHERE [Status] IN " + InList(status.Select(s => (long)s), out p);
            return Query(key, "SELECT * FROM [Task]" + where, p).Rows.Cast<DataRow>().Select(ToTask).ToList();
        }

        /// <summary>
        /// 启动关键词的竞价：有规则的关键词各加一个等待出价的任务（已有任务的重新排队），规则的状态改为竞价中。
        /// 单次与循环出价的关键词分别给出。
        /// </summary>
        public static bool StartBidding(DBKey key, List<long> keywordIds, out List<long> singleIds, out List<long> loopIds)
        {
            singleIds = new List<long>();
            loopIds = new List<long>();
            try
            {
                if (key == null || keywordIds == null || keywordIds.Count == 0) return false;
                long accountId = key.Key.ToLong();
                Dictionary<long, MBidKeyword> keywords = BBidKeyword.GetList(key, keywordIds).ToDictionary(k => k.KeywordID);
                foreach (MBidKeywordRules rule in BBidKeywordRules.GetKeywordRulesWithFolder(key, keywordIds))
                {
                    MBidKeyword keyword;
                    if (!keywords.TryGetValue(rule.KeyWordID, out keyword)) continue;
                    Execute(key, "DELETE FROM [Task] WHERE [KeywordId]=@k", new SQLiteParameter("@k", rule.KeyWordID));
                    Execute(key, "INSERT INTO [Task] ([Taskuuid],[KeywordId],[Keyword],[AccountId],[Priority],[BeginTime],[EndTime],[Status],[Count]) VALUES (@t,@k,@w,@a,@p,@b,@e,@s,0)",
                        new SQLiteParameter("@t", Guid.NewGuid().ToString("N")), new SQLiteParameter("@k", rule.KeyWordID), new SQLiteParameter("@w", keyword.Keyword),
                        new SQLiteParameter("@a", accountId > 0 ? accountId : keyword.AccountID), new SQLiteParameter("@p", (int)rule.Priority),
                        new SQLiteParameter("@b", DateTime.Now), new SQLiteParameter("@e", DateTime.Now), new SQLiteParameter("@s", (int)ECompleteStatus.ready));
                    BBidKeywordRulesBase.Update(key, new MBidKeywordRules { BiddingStatus = EBiddingStatus.Bidding, CompleteStatus = ECompleteStatus.ready, BiddingPause = EBiddingPause.None },
                        new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = rule.KeyWordID } });
                    if (IsLoop(rule.Ways)) loopIds.Add(rule.KeyWordID); else singleIds.Add(rule.KeyWordID);
                }
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("启动竞价任务出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 暂停（或取消）关键词的竞价：删去它们的任务，规则的状态改为暂停（取消竞价为已取消）。
        /// </summary>
        public static bool PasueBidding(DBKey key, List<long> keywordIds, EPasueType pause = EPasueType.pause)
        {
            try
            {
                if (key == null || keywordIds == null || keywordIds.Count == 0) return false;
                Execute(key, "DELETE FROM [Task] WHERE [KeywordId] IN " + InList(keywordIds, out SQLiteParameter[] p), p);
                bool cancel = pause == EPasueType.CancelBidding || pause == EPasueType.CancleTask || pause == EPasueType.HandPause_1;
                return BBidKeywordRulesBase.Update(key, new MBidKeywordRules
                {
                    BiddingStatus = EBiddingStatus.Pause,
                    CompleteStatus = cancel ? ECompleteStatus.CancelOK : ECompleteStatus.PauseOK,
                    BiddingPause = cancel ? EBiddingPause.用户手动取消 : EBiddingPause.用户手动
                }, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } });
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("暂停竞价任务出错", ex);
                return false;
            }
        }

        /// <summary>上次退出时正在出价的任务重新等待出价。</summary>
        public static bool ResetTask(List<long> accountIds)
        {
            if (accountIds == null || accountIds.Count == 0) return false;
            bool ok = true;
            foreach (long accountId in accountIds)
                ok &= Execute(AccountKey(accountId), "UPDATE [Task] SET [Status]=@ready WHERE [Status]=@run",
                    new SQLiteParameter("@ready", (int)ECompleteStatus.ready), new SQLiteParameter("@run", (int)ECompleteStatus.runing));
            return ok;
        }

        /// <summary>账户中还有任务的关键词（账户 → 关键词），分出单次与循环出价的。</summary>
        public static Dictionary<long, List<long>> GetAllRunTask(List<long> accountIds, out List<long> singleIds, out List<long> loopIds)
        {
            Dictionary<long, List<long>> result = new Dictionary<long, List<long>>();
            singleIds = new List<long>();
            loopIds = new List<long>();
            if (accountIds == null) return result;
            foreach (long accountId in accountIds)
            {
                DBKey key = AccountKey(accountId);
                List<MTask> tasks = GetList(key, ECompleteStatus.ready, ECompleteStatus.runing);
                if (tasks.Count == 0) continue;
                result[accountId] = tasks.Select(t => t.KeywordId).ToList();
                Dictionary<long, MBidKeywordRules> rules = BBidKeywordRules.GetKeywordRulesWithFolder(key, result[accountId]).ToDictionary(r => r.KeyWordID);
                foreach (MTask task in tasks)
                {
                    MBidKeywordRules rule;
                    if (rules.TryGetValue(task.KeywordId, out rule) && IsLoop(rule.Ways)) loopIds.Add(task.KeywordId);
                    else singleIds.Add(task.KeywordId);
                }
            }
            return result;
        }

        /// <summary>暂停各账户中上次留下的任务。</summary>
        public static void RestartPasueBidding(Dictionary<long, List<long>> accountKeywords)
        {
            if (accountKeywords == null) return;
            foreach (KeyValuePair<long, List<long>> pair in accountKeywords)
                PasueBidding(AccountKey(pair.Key), pair.Value, EPasueType.pause);
        }

        /// <summary>删去关键词已不存在的任务，给出它们的关键词。</summary>
        public static List<long> DeleteAndPauseExtraKeywordIds(DBKey key, List<long> accountIds)
        {
            List<long> removed = new List<long>();
            if (accountIds == null) return removed;
            foreach (long accountId in accountIds)
            {
                DBKey accountKey = AccountKey(accountId);
                List<long> taskKeywords = GetList(accountKey).Select(t => t.KeywordId).ToList();
                if (taskKeywords.Count == 0) continue;
                HashSet<long> existing = new HashSet<long>(BBidKeyword.GetList(accountKey, taskKeywords, EBidKeyword.KeywordID).Select(k => k.KeywordID));
                List<long> gone = taskKeywords.Where(id => !existing.Contains(id)).ToList();
                if (gone.Count == 0) continue;
                Execute(accountKey, "DELETE FROM [Task] WHERE [KeywordId] IN " + InList(gone, out SQLiteParameter[] p), p);
                removed.AddRange(gone);
            }
            return removed;
        }

        /// <summary>
        /// 下一个要出价的任务：各账户中到了开始时间、等待出价的任务里优先级最高、最早的。
        /// </summary>
        public static MTask GetBidTask(IEnumerable<long> accountIds)
        {
            MTask next = null;
            foreach (long accountId in accountIds ?? new List<long>())
            {
                foreach (MTask task in GetList(AccountKey(accountId), ECompleteStatus.ready))
                {
                    if (task.BeginTime > DateTime.Now) continue;
                    if (next == null || task.Priority > next.Priority || (task.Priority == next.Priority && task.BeginTime < next.BeginTime)) next = task;
                }
            }
            return next;
        }

        /// <summary>
        /// 任务的出价规则：把任务与关键词规则合成 MBidRunTask，任务改为正在出价；关键词没有规则时任务结束并给出 null。
        /// </summary>
        public static MBidRunTask ParseBidRunTask(MTask task)
        {
            if (task == null) return null;
            DBKey key = AccountKey(task.AccountId);
            MBidRunRule rule = BBidKeywordRules.GetMBidRunRule(key, task.KeywordId);
            if (rule == null)
            {
                Execute(key, "DELETE FROM [Task] WHERE [Taskuuid]=@t", new SQLiteParameter("@t", task.Taskuuid));
                return null;
            }
            rule.AccountId = task.AccountId;
            Execute(key, "UPDATE [Task] SET [Status]=@s WHERE [Taskuuid]=@t", new SQLiteParameter("@s", (int)ECompleteStatus.runing), new SQLiteParameter("@t", task.Taskuuid));
            task.Status = ECompleteStatus.runing;
            return new MBidRunTask(task, rule);
        }

        /// <summary>
        /// 出价结束：单次出价的任务删去；循环出价的任务在 intervalSeconds 秒后再次等待出价。
        /// </summary>
        public static bool FinishBidTask(MTask task, bool loop, int intervalSeconds)
        {
            if (task == null) return false;
            DBKey key = AccountKey(task.AccountId);
            if (!loop) return Execute(key, "DELETE FROM [Task] WHERE [Taskuuid]=@t", new SQLiteParameter("@t", task.Taskuuid));
            return Execute(key, "UPDATE [Task] SET [Status]=@s, [BeginTime]=@b, [EndTime]=@e, [Count]=[Count]+1 WHERE [Taskuuid]=@t",
                new SQLiteParameter("@s", (int)ECompleteStatus.ready), new SQLiteParameter("@b", DateTime.Now.AddSeconds(Math.Max(intervalSeconds, 1))),
                new SQLiteParameter("@e", DateTime.Now), new SQLiteParameter("@t", task.Taskuuid));
        }
    }
}
