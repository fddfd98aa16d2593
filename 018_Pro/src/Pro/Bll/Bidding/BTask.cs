using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using static Pro.Bll.Bidding.BiddingStore;

namespace Pro.Bll.Bidding
{
    /// <summary>
    /// The bid rounds (tasks) of the keywords: a task waits (Status 0) until its BeginTime, runs
    /// (Status 1) and ends done (Status 2).
    /// </summary>
    public class BTask
    {
        /// <summary>
        /// The totals of the log lines the conditions select: keywords, rounds, and per keyword
        /// (in time order) how often its rank and price rose, fell or stayed.
        /// </summary>
        public static MBidAnalyticViewDisplayCount GetBidAnalyticViewDisplayCount(DBKey key, List<SqlWhere> wheres)
        {
            List<MTaskLogALL> logs = TaskLog(key).GetList(wheres, new List<SqlSort> { new SqlSort { ColumnName = "CreateTime", Order = Order.Asc } });
            MBidAnalyticViewDisplayCount count = new MBidAnalyticViewDisplayCount { BidLogCount = logs.Count, BiddingCountTimes = logs.Count };
            foreach (IGrouping<string, MTaskLogALL> keyword in logs.GroupBy(l => l.Keyword ?? ""))
            {
                count.BiddingCountWord++;
                MTaskLogALL last = null;
                foreach (MTaskLogALL log in keyword)
                {
                    if (last != null)
                    {
                        if (log.CurrentRank < last.CurrentRank) count.RankUpCount++; else if (log.CurrentRank > last.CurrentRank) count.RankLowCount++; else count.RankFixedCount++;
                        if (log.CurrentPrice > last.CurrentPrice) count.PriceUpCount++; else if (log.CurrentPrice < last.CurrentPrice) count.PriceLowCount++; else count.PriceFixedCount++;
                    }
                    last = log;
                }
            }
            return count;
        }

        public const int Waiting = 0;
        public const int Running = 1;
        public const int Done = 2;

        internal static readonly object NextLock = new object();

        /// <summary>
        /// Queues a round of the bidding row starting at the given time.
        /// </summary>
        public static MTask AddTask(DBKey key, MBidding bidding, DateTime begin)
        {
            MTask task = new MTask { Taskuuid = MyTools.NewGuid(), Biddinguuid = bidding.Biddinguuid, BeginTime = begin, Status = Waiting, Priority = bidding.Priority };
            Task(key).Insert(new[] { task });
            return task;
        }

        /// <summary>
        /// The waiting round that is due first (highest priority, then earliest), marked running,
        /// with its bidding row and rule; null when none is due or its row is gone or paused.
        /// </summary>
        public static MRunTask GetNextRunTask(DBKey key)
        {
            lock (NextLock)
            {
                BManager.ResumeRunning(key);
                List<MTask> due = Task(key).GetList(new List<SqlWhere> { Is("Status", Waiting), new SqlWhere { ColumnName = "BeginTime", Connection = ConnectionSign.And, Search = SearchSign.LesserEqual, Value = DateTime.Now } },
                    new List<SqlSort> { new SqlSort { ColumnName = "Priority", Order = Order.Desc }, new SqlSort { ColumnName = "BeginTime", Order = Order.Asc } });
                foreach (MTask task in due)
                {
                    MBidding bidding = BBidding.GetMBidding(key, task.Biddinguuid);
                    if (bidding == null || bidding.BiddingPause == EBiddingPause.Pause)
                    {
                        Task(key).DeleteByKeys(new[] { task.Taskuuid });
                        continue;
                    }
                    task.Status = (ECompleteStatus)Running;
                    Task(key).Update(new[] { task }, "Status");
                    return new MRunTask { Task = task, Bidding = bidding, Rule = bidding.Rule };
                }
                return null;
            }
        }

        /// <summary>
        /// Bidding uuids of the running rounds.
        /// </summary>
        public static List<string> GetRunningTasks(DBKey key)
        {
            return Task(key).GetList(new List<SqlWhere> { Is("Status", Running) }, null).Select(t => t.Biddinguuid).Distinct().ToList();
        }

        public static List<MTask> GetLastTasks(DBKey key, List<SqlWhere> wheres)
        {
            return Task(key).GetList(wheres, new List<SqlSort> { new SqlSort { ColumnName = "BeginTime", Order = Order.Desc } });
        }

        public static List<MTask> GetTaskuuidByBiddinguuid(DBKey key, string biddinguuid)
        {
            return Task(key).GetList(new List<SqlWhere> { Is("Biddinguuid", biddinguuid) }, null);
        }

        public static List<string> GetTaskuuid(DBKey key, List<SqlWhere> wheres)
        {
            return Task(key).GetKeys(wheres, null);
        }

        public static List<string> GetBiddinguuidByTaskuuid(DBKey key, IEnumerable<string> taskuuids)
        {
            return Task(key).GetByKeys(taskuuids ?? new string[0]).Select(t => t.Biddinguuid).Distinct().ToList();
        }

        /// <summary>
        /// The rounds with their keyword, rank and price, as the task grid shows them.
        /// </summary>
        public static List<MTaskView> GetMTaskAllByTaskuuids(DBKey key, IEnumerable<string> taskuuids)
        {
            List<MTask> tasks = Task(key).GetByKeys(taskuuids ?? new string[0]);
            Dictionary<string, MBidding> biddings = BiddingStore.Bidding(key).GetByKeys(tasks.Select(t => t.Biddinguuid).Distinct()).ToDictionary(b => b.Biddinguuid);
            return tasks.Select(t =>
            {
                MBidding b;
                biddings.TryGetValue(t.Biddinguuid ?? string.Empty, out b);
                return new MTaskView
                {
                    Taskuuid = t.Taskuuid,
                    Keyword = b == null ? null : b.Keyword,
                    CurrentPostion = b == null ? default(EPostionType) : b.CurrentPostion,
                    CurrentRank = b == null ? 0 : b.CurrentRank,
                    CurrentPrice = b == null ? 0 : b.CurrentPrice,
                    Priority = t.Priority,
                    BeginTime = t.BeginTime,
                    EndTime = t.EndTime
                };
            }).ToList();
        }

        /// <summary>
        /// Moves the rounds to the front of the queue.
        /// </summary>
        public static int TaskStick(DBKey key, IEnumerable<string> taskuuids)
        {
            List<MTask> tasks = Task(key).GetByKeys(taskuuids ?? new string[0]);
            int top = Task(key).GetList(null, new List<SqlSort> { new SqlSort { ColumnName = "Priority", Order = Order.Desc } }, 0, 1).Select(t => t.Priority).FirstOrDefault();
            foreach (MTask t in tasks) t.Priority = top + 1;
            return Task(key).Update(tasks, "Priority");
        }

        public int GetCount(DBKey key, List<SqlWhere> wheres)
        {
            return Task(key).Count(wheres);
        }

        public static int GetKeywordTaskCount(DBKey key)
        {
            return Task(key).Count(new List<SqlWhere> { Is("Status", Waiting) });
        }

        /// <summary>
        /// What GetKeywordTaskCount counts, of the bidding rows the conditions select.
        /// </summary>
        public static int GetKeywordTaskCountByWhere(DBKey key, List<SqlWhere> wheres)
        {
            return Task(key).Count(new List<SqlWhere> { Is("Status", Waiting), In("Biddinguuid", BiddingStore.Bidding(key).GetKeys(wheres, null)) });
        }

        /// <summary>
        /// What GetKeywordTaskCount counts, of the keywords in the folders the conditions select.
        /// </summary>
        public static int GetKeywordTaskCountForFoldByWhere(DBKey key, List<SqlWhere> wheres)
        {
            return GetKeywordTaskCountByWhere(key, new List<SqlWhere> { In("KeywordId", Ids(BFolderRelation.GetKeywordIds(key, wheres, null))) });
        }

        /// <summary>
        /// Keyword ids of the bidding rows the conditions select, for the analysis grid.
        /// </summary>
        public static List<string> GetKeywordAnsylistIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            return BBidding.GetKeywordIds(key, wheres, sorts);
        }

        /// <summary>
        /// The last result of each keyword's bidding with its rule, as the analysis grid shows it.
        /// </summary>
        public static List<BidAnalyticView> GetAnalyticList(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            return BBidding.GetMBiddingByKeywordIds(key, keywordIds).Select(b => new BidAnalyticView
            {
                KeywordId = b.KeywordId,
                Keyword = b.Keyword,
                CurrentPostion = b.CurrentPostion,
                CurrentRank = b.CurrentRank,
                CurrentPrice = b.CurrentPrice,
                CreateTime = b.FinishDate,
                AdGroupName = b.AdGroupName,
                CampaignName = b.Campaign,
                Region = b.Rule == null ? null : b.Rule.Region,
                Ways = b.Ways,
                OrgPostion = b.OrgPostion,
                OrgRank = b.OrgRank,
                PostionChange = b.PostionChange,
                InitPrice = b.InitPrice,
                MobilePrice = b.MobilePrice,
                InitMobilePrice = b.InitMobilePrice,
                CompleteStatus = b.CompleteStatus
            }).ToList();
        }
    }

    /// <summary>
    /// The logs of the bid rounds.
    /// </summary>
    public class BTaskLog
    {
        /// <summary>The log lines of the keyword ids' rounds (their bidding rows' tasks), newest first.</summary>
        public static List<MTaskLogALL> GetExportData(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            HashSet<string> tasks = new HashSet<string>(Task(key).GetKeys(new List<SqlWhere> { In("Biddinguuid", BBidding.GetListSimple(key, keywordIds).Select(b => b.Biddinguuid).ToList()) }, null));
            return Lines(key).GetList(null, new List<SqlSort> { new SqlSort { ColumnName = "CreateTime", Order = Order.Desc } }).Where(l => tasks.Contains(l.Taskuuid ?? string.Empty)).ToList<MTaskLogALL>();
        }

        /// <summary>The log lines of the ad account the key names (its bidding rows' rounds); with no account every one of the bidding database.</summary>
        public static List<MTaskLogALL> GetList(DBKey key)
        {
            if (key == null || string.IsNullOrEmpty(key.Key)) return TaskLog(key).GetList(null, null);
            HashSet<string> tasks = new HashSet<string>(Task(key).GetKeys(new List<SqlWhere> { In("Biddinguuid", BiddingStore.Bidding(key).GetKeys(new List<SqlWhere> { Is(EBidding.AccountId.ToString(), MyConvert.ToLong(key.Key)) }, null)) }, null));
            return Lines(key).GetList(null, null).Where(l => tasks.Contains(l.Taskuuid ?? string.Empty)).ToList<MTaskLogALL>();
        }

        /// <summary>The log lines of one round (task), oldest first.</summary>
        public static List<MTaskLog> GetTaskLogListByTaskuuid(DBKey key, string taskuuid)
        {
            return Lines(key).GetList(new List<SqlWhere> { Is("Taskuuid", taskuuid) }, new List<SqlSort> { new SqlSort { ColumnName = "CreateTime", Order = Order.Asc } });
        }

        /// <summary>
        /// Logs a round's end (the managers call it once the round has stored its outcome): the round's task with its
        /// bidding row as the round left it, the keyword with its plan, group, the rule's region and match type, the
        /// position, rank and price it ended on, and its finish time.
        /// </summary>
        public static void Add(DBKey key, string taskuuid, string biddinguuid)
        {
            MBidding b = BBidding.GetMBidding(key, biddinguuid);
            if (b == null) return;
            Lines(key).Insert(new[] { new MTaskLog { TaskLoguuid = MyTools.NewGuid(), Taskuuid = taskuuid, Keyword = b.Keyword, Campaign = b.Campaign, AdGroupName = b.AdGroupName,
                BRRegion = b.Rule == null ? null : b.Rule.Region, MatchType = b.MatchType, CurrentPostion = b.CurrentPostion, CurrentRank = b.CurrentRank, CurrentPrice = b.CurrentPrice, CreateTime = b.FinishDate } });
        }

        private static Pro.DalSqlite.Shenma.DShenmaTable<MTaskLog> Lines(DBKey key)
        {
            return new Pro.DalSqlite.Shenma.DShenmaTable<MTaskLog>(BiddingKey(key), "TaskLog", "TaskLoguuid", null);
        }
    }

    /// <summary>
    /// The rules of the bidding rows.
    /// </summary>
    public class BBiddingRules
    {
        public static MBiddingRules GetMBiddingRules(DBKey key, string biddinguuid)
        {
            return Rules(key).GetByKeys(new[] { biddinguuid }).FirstOrDefault();
        }
    }

    /// <summary>
    /// Saves what the bid engine produces: bidding rows, rounds and remembered ranks.
    /// </summary>
    public class BManager
    {
        /// <summary>The rounds a stopped program left running, per bidding database, until the page's timer takes them.</summary>
        private static readonly Dictionary<DBType, List<MTask>> LeftRunning = new Dictionary<DBType, List<MTask>>();

        /// <summary>
        /// Keeps the Shenma rounds that a stopped program left running, so the page asks whether to run them on (继续)
        /// or to pause their rules (取消); the page's timer then takes those still there up again.
        /// </summary>
        public static void InitializeShenma()
        {
            KeepRunning(new DBKey { Type = DBType.Shenma_Bidding });
        }

        /// <summary>
        /// The same for the Sogou bidding database.
        /// </summary>
        public static void InitializeSogou()
        {
            KeepRunning(new DBKey { Type = DBType.SogouBidding });
        }

        private static void KeepRunning(DBKey key)
        {
            lock (LeftRunning) LeftRunning[BiddingKey(key).Type] = Task(key).GetList(new List<SqlWhere> { Is("Status", BTask.Running) }, null);
        }

        /// <summary>
        /// Sets the rounds kept at the start back to waiting, once: the first fetch of the page's timer, which starts
        /// after the page's question.
        /// </summary>
        internal static void ResumeRunning(DBKey key)
        {
            List<MTask> left;
            lock (LeftRunning)
            {
                if (!LeftRunning.TryGetValue(BiddingKey(key).Type, out left)) return;
                LeftRunning.Remove(BiddingKey(key).Type);
            }
            foreach (MTask t in left) t.Status = BTask.Waiting;
            Task(key).Update(left, "Status");
        }

        public static int ICommand_BiddingUpdate(DBType network, MBidding bidding)
        {
            DBKey key = new DBKey { Type = network };
            MBidding stored = BiddingStore.Bidding(key).GetByKeys(new[] { bidding.Biddinguuid }).FirstOrDefault();
            if (stored == null) return 0;
            foreach (System.Reflection.PropertyInfo p in typeof(MBidding).GetProperties())
            {
                if (!p.CanWrite || p.Name == "Rule") continue;
                object value = p.GetValue(bidding, null);
                object empty = p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null;
                if (!Equals(value, empty)) p.SetValue(stored, value, null);
            }
            return BiddingStore.Bidding(key).Update(new[] { stored });
        }

        public static int ICommand_TaskInsert(DBType network, MTask task)
        {
            if (string.IsNullOrEmpty(task.Taskuuid)) task.Taskuuid = MyTools.NewGuid();
            return Task(new DBKey { Type = network }).Insert(new[] { task });
        }

        /// <summary>
        /// Writes the columns the caller set (those not at their default) to the task's row.
        /// </summary>
        public static int ICommand_TaskUpdate(DBType network, MTask task)
        {
            string[] set = typeof(MTask).GetProperties().Where(p => p.CanWrite && !Equals(p.GetValue(task, null), p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null)).Select(p => p.Name).ToArray();
            return Task(new DBKey { Type = network }).Update(new[] { task }, set);
        }

        public static int ICommand_TaskDelete(DBType network, MTask task)
        {
            return Task(new DBKey { Type = network }).DeleteByKeys(new[] { task.Taskuuid });
        }

        public static int ICommand_TaskLogDelete(DBType network, MTask task)
        {
            return 0;
        }

        /// <summary>
        /// Deletes the tasks the conditions select (the cleaner's "run more than a month ago":
        /// ETask.RunDate is the task's begin time; the IsEnable condition (0 or 1) selects every task).
        /// </summary>
        public static int ICommand_TaskDelete(DBType network, List<SqlWhere> wheres)
        {
            List<SqlWhere> mapped = Mapped(wheres, new Dictionary<string, string> { { ETask.RunDate.ToString(), "BeginTime" } }, ETask.IsEnable.ToString());
            return Task(new DBKey { Type = network }).Delete(mapped);
        }

        /// <summary>
        /// Deletes the task logs the conditions select (ETaskLog.CreateDate is the log's CreateTime).
        /// </summary>
        public static int ICommand_TaskLogDelete(DBType network, List<SqlWhere> wheres)
        {
            List<SqlWhere> mapped = Mapped(wheres, new Dictionary<string, string> { { ETaskLog.CreateDate.ToString(), "CreateTime" } });
            return TaskLog(new DBKey { Type = network }).Delete(mapped);
        }

        private static List<SqlWhere> Mapped(List<SqlWhere> wheres, Dictionary<string, string> names, params string[] dropped)
        {
            List<SqlWhere> mapped = new List<SqlWhere>();
            foreach (SqlWhere w in wheres ?? new List<SqlWhere>())
            {
                if (w == null || dropped.Contains(w.ColumnName)) continue;
                string name;
                mapped.Add(new SqlWhere { ColumnName = names.TryGetValue(w.ColumnName ?? string.Empty, out name) ? name : w.ColumnName, Search = w.Search, Value = w.Value, Connection = ConnectionSign.And });
            }
            return mapped;
        }

        public static int ICommand_BidRankMemoryInsert(DBType network, MBidRankMemory memory)
        {
            return RankMemory(new DBKey { Type = network }).Insert(new[] { memory });
        }

        public static int ICommand_BidRankMemoryUpdate(DBType network, MBidRankMemory memory)
        {
            return RankMemory(new DBKey { Type = network }).Update(new[] { memory });
        }
    }
}
