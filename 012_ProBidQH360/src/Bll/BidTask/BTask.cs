using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.Dal.BidTask;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidTask;
using Pro.BidQH360.Model.BidTask.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Bll.BidTask
{
    /// <summary>
    /// 竞价任务：每个启动竞价的关键词在账户数据库的 BidTask 表中有一行（ready 等待出价，runing 正在出价）。
    /// 单次出价的关键词出价一次后任务结束；循环出价的关键词出价后按规则的间隔重新排队。
    /// </summary>
    public class BTask : BTableBase<DTask, MTask, ETask>
    {
        private static SqlWhere KeywordIn(IEnumerable<long> keywordIds)
        {
            return new SqlWhere { ColumnName = ETask.KeywordId.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() };
        }

        /// <summary>出价方式是否为循环出价（否则出价一次即结束）。</summary>
        public static bool IsLoop(EBiddingWays ways)
        {
            return ways == EBiddingWays.Loop || ways == EBiddingWays.循环出价 || ways == EBiddingWays.TimeInterval
                || ways == EBiddingWays.分时出价 || ways == EBiddingWays.分时移动出价 || ways == EBiddingWays.LoopTime;
        }

        /// <summary>账户的任务（status 为空时全部）。</summary>
        public static List<MTask> GetTasks(DBKey key, params ECompleteStatus[] status)
        {
            List<SqlWhere> wheres = status == null || status.Length == 0 ? null
                : new List<SqlWhere> { new SqlWhere { ColumnName = ETask.Status.ToString(), Search = SearchSign.In, Value = status.Select(s => (int)s).ToArray() } };
            return GetList(key, wheres) ?? new List<MTask>();
        }

        private static List<MBidKeywordRules> GetRules(DBKey key, List<long> keywordIds)
        {
            return BBidKeywordRulesBase.GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } })
                   ?? new List<MBidKeywordRules>();
        }

        /// <summary>
        /// 启动关键词的竞价：有规则的关键词各加一个等待出价的任务（已有的任务重新排队），规则的状态改为竞价中。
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
                Dictionary<long, MBidKeyword> keywords = (BBidKeyword.GetList(key, keywordIds) ?? new List<MBidKeyword>())
                    .GroupBy(k => k.KeywordID).ToDictionary(g => g.Key, g => g.First());
                List<MBidKeywordRules> rules = GetRules(key, keywordIds);
                Delete(key, new List<SqlWhere> { KeywordIn(rules.Select(r => r.KeyWordID)) });
                List<MTask> tasks = new List<MTask>();
                foreach (MBidKeywordRules rule in rules)
                {
                    if (!keywords.TryGetValue(rule.KeyWordID, out MBidKeyword keyword)) continue;
                    tasks.Add(new MTask
                    {
                        Taskuuid = Guid.NewGuid().ToString("N"),
                        KeywordId = rule.KeyWordID,
                        Keyword = keyword.Keyword,
                        AccountId = accountId > 0 ? accountId : keyword.AccountID,
                        Priority = rule.Priority,
                        BeginTime = DateTime.Now,
                        EndTime = DateTime.Now,
                        Status = ECompleteStatus.ready,
                        Count = 0
                    });
                    if (IsLoop(rule.Ways)) loopIds.Add(rule.KeyWordID); else singleIds.Add(rule.KeyWordID);
                }
                if (tasks.Count == 0) return true;
                if (!Insert(key, tasks)) return false;
                return BBidKeywordRulesBase.Update(key, new MBidKeywordRules { BiddingStatus = EBiddingStatus.Bidding, CompleteStatus = ECompleteStatus.ready, BiddingPause = EBiddingPause.None },
                    new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = tasks.Select(t => t.KeywordId).ToArray() } });
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("启动竞价任务出错", ex);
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
                Delete(key, new List<SqlWhere> { KeywordIn(keywordIds) });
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
                BidQH360Log.Bll.Print.Error("暂停竞价任务出错", ex);
                return false;
            }
        }

        /// <summary>上次退出时正在出价的任务重新等待出价。</summary>
        public static bool ResetTask(List<long> accountIds)
        {
            if (accountIds == null || accountIds.Count == 0) return false;
            bool ok = true;
            foreach (long accountId in accountIds)
                ok &= Update(BidDBFactory.GetBidDBKey(accountId), new MTask { Status = ECompleteStatus.ready },
                    new List<SqlWhere> { new SqlWhere { ColumnName = ETask.Status.ToString(), Search = SearchSign.Equal, Value = (int)ECompleteStatus.runing } });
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
                DBKey key = BidDBFactory.GetBidDBKey(accountId);
                List<MTask> tasks = GetTasks(key, ECompleteStatus.ready, ECompleteStatus.runing);
                if (tasks.Count == 0) continue;
                result[accountId] = tasks.Select(t => t.KeywordId).ToList();
                Dictionary<long, MBidKeywordRules> rules = GetRules(key, result[accountId]).GroupBy(r => r.KeyWordID).ToDictionary(g => g.Key, g => g.First());
                foreach (MTask task in tasks)
                {
                    if (rules.TryGetValue(task.KeywordId, out MBidKeywordRules rule) && IsLoop(rule.Ways)) loopIds.Add(task.KeywordId);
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
                PasueBidding(BidDBFactory.GetBidDBKey(pair.Key), pair.Value, EPasueType.pause);
        }

        /// <summary>删去关键词已不存在的任务，给出它们的关键词。</summary>
        public static List<long> DeleteAndPauseExtraKeywordIds(DBKey key, List<long> accountIds)
        {
            List<long> removed = new List<long>();
            if (accountIds == null) return removed;
            foreach (long accountId in accountIds)
            {
                DBKey accountKey = BidDBFactory.GetBidDBKey(accountId);
                List<long> taskKeywords = GetTasks(accountKey).Select(t => t.KeywordId).ToList();
                if (taskKeywords.Count == 0) continue;
                HashSet<long> existing = new HashSet<long>((BBidKeyword.GetList(accountKey, taskKeywords, EBidKeyword.KeywordID) ?? new List<MBidKeyword>()).Select(k => k.KeywordID));
                List<long> gone = taskKeywords.Where(id => !existing.Contains(id)).ToList();
                if (gone.Count == 0) continue;
                Delete(accountKey, new List<SqlWhere> { KeywordIn(gone) });
                removed.AddRange(gone);
            }
            return removed;
        }

        private static List<SqlWhere> ByTaskuuid(MTask task)
        {
            return new List<SqlWhere> { new SqlWhere { ColumnName = ETask.Taskuuid.ToString(), Search = SearchSign.Equal, Value = task.Taskuuid } };
        }

        /// <summary>
        /// 下一个要出价的任务：各账户中到了开始时间、等待出价的任务里优先级最高、最早的。
        /// </summary>
        public static MTask GetBidTask(IEnumerable<long> accountIds)
        {
            MTask next = null;
            foreach (long accountId in accountIds ?? new List<long>())
            {
                foreach (MTask task in GetTasks(BidDBFactory.GetBidDBKey(accountId), ECompleteStatus.ready))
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
            DBKey key = BidDBFactory.GetBidDBKey(task.AccountId);
            MBidRunRule rule = BBidKeywordRules.GetMBidRunRule(key, task.KeywordId);
            if (rule == null)
            {
                Delete(key, ByTaskuuid(task));
                return null;
            }
            rule.AccountId = task.AccountId;
            Update(key, new MTask { Status = ECompleteStatus.runing }, ByTaskuuid(task));
            task.Status = ECompleteStatus.runing;
            return new MBidRunTask(task, rule);
        }

        /// <summary>
        /// 出价结束：单次出价的任务删去；循环出价的任务在 intervalSeconds 秒后再次等待出价。
        /// </summary>
        public static bool FinishBidTask(MTask task, bool loop, int intervalSeconds)
        {
            if (task == null) return false;
            DBKey key = BidDBFactory.GetBidDBKey(task.AccountId);
            if (!loop) return Delete(key, ByTaskuuid(task));
            return Update(key, new MTask { Status = ECompleteStatus.ready, BeginTime = DateTime.Now.AddSeconds(Math.Max(intervalSeconds, 1)), EndTime = DateTime.Now, Count = task.Count + 1 }, ByTaskuuid(task));
        }
    }
}
