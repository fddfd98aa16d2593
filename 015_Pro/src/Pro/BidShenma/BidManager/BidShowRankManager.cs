using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.BidManager
{
    /// <summary>
    /// 查看排名的统计（PC 或移动）：要查的关键词数与已查完的个数。
    /// </summary>
    public class BidShowRankStaticDisplay
    {
        private int all;
        private int finish;

        public DateTime StartTime { get; set; } = DateTime.Now;

        public int AllBidShowRankTask
        {
            get { return all; }
            set { all = value; }
        }

        public int AllBidShowRankFinishTask
        {
            get { return finish; }
            set { finish = value; }
        }

        internal void AddTasks(int count)
        {
            if (all == finish) StartTime = DateTime.Now;
            Interlocked.Add(ref all, count);
        }

        internal void FinishOne()
        {
            Interlocked.Increment(ref finish);
        }
    }

    /// <summary>
    /// 查看关键词的实时排名（不改价）：要查的关键词排队，由一个后台线程逐个在搜索结果页上查排名，
    /// 记到关键词的规则中（当前位置）并通知界面。
    /// </summary>
    public static class BidShowRankManager
    {
        private sealed class RankTask
        {
            public DBKey Key;
            public long KeywordId;
            public EDeviceType Device;
            public string Region;
        }

        private static readonly BlockingCollection<RankTask> Tasks = new BlockingCollection<RankTask>();
        private static Thread worker;

        public static BidShowRankStaticDisplay BidShowRankPCDisplay = new BidShowRankStaticDisplay();
        public static BidShowRankStaticDisplay BidShowRankMBDisplay = new BidShowRankStaticDisplay();

        /// <summary>取消所有排队中的查询。</summary>
        public static bool IsCancel { get; set; }

        /// <summary>查完一个关键词时通知界面。</summary>
        public static Action<object> TaskChanged;

        /// <summary>启动查排名的后台线程（只启动一次）。</summary>
        public static void IniBidShowRankManager()
        {
            lock (Tasks)
            {
                if (worker != null) return;
                worker = new Thread(Work) { IsBackground = true, Name = "BidShowRank" };
                worker.Start();
            }
        }

        /// <summary>按账户查一批关键词的排名。</summary>
        public static void BidListener(Dictionary<long, List<long>> accountKeywords, EDeviceType device, bool isBidRegion, bool isMobile)
        {
            if (accountKeywords == null) return;
            foreach (KeyValuePair<long, List<long>> pair in accountKeywords)
                SetKeywordTask(Bll.BidTask.BTask.AccountKey(pair.Key), isMobile ? EDeviceType.Mobile : device, null, pair.Value, isBidRegion, null);
        }

        /// <summary>把关键词加入查排名的队列（regions 给出各关键词查哪个地域）。</summary>
        public static void SetKeywordTask(DBKey key, EDeviceType device, string region, List<long> keywordIds, bool isBidRegion, Dictionary<long, string> regions)
        {
            if (key == null || keywordIds == null || keywordIds.Count == 0) return;
            IniBidShowRankManager();
            IsCancel = false;
            (device == EDeviceType.Mobile ? BidShowRankMBDisplay : BidShowRankPCDisplay).AddTasks(keywordIds.Count);
            foreach (long id in keywordIds)
            {
                string r = region;
                if (regions != null && regions.ContainsKey(id)) r = regions[id];
                Tasks.Add(new RankTask { Key = key, KeywordId = id, Device = device, Region = r });
            }
        }

        /// <summary>取消排队中的查询。</summary>
        public static void CancleRankTask()
        {
            IsCancel = true;
            RankTask dropped;
            while (Tasks.TryTake(out dropped)) (dropped.Device == EDeviceType.Mobile ? BidShowRankMBDisplay : BidShowRankPCDisplay).FinishOne();
        }

        private static void Work()
        {
            foreach (RankTask task in Tasks.GetConsumingEnumerable())
            {
                try
                {
                    if (!IsCancel) ShowRank(task);
                }
                catch (Exception ex)
                {
                    BidShenmaLog.BidShenmaTask.Print.Error("查看排名出错：" + task.KeywordId, ex);
                }
                finally
                {
                    (task.Device == EDeviceType.Mobile ? BidShowRankMBDisplay : BidShowRankPCDisplay).FinishOne();
                    TaskChanged?.Invoke(null);
                }
            }
        }

        private static void ShowRank(RankTask task)
        {
            MBidKeyword keyword = BBidKeyword.GetMKeyword(task.Key, task.KeywordId);
            if (keyword == null) return;
            ParaWebAdPostion para = new ParaWebAdPostion
            {
                AccountId = keyword.AccountID,
                PlanId = keyword.PlanID,
                GroupId = keyword.GroupID,
                KeywordId = keyword.KeywordID,
                Keyword = keyword.Keyword,
                RegionCode = int.TryParse(task.Region, out int region) ? region : 0,
                IsShowRank = true,
                MCancle = new Pro.Bidding.Model.Algorithm.MCancelToken()
            };
            if (BidShenmaManager.CreateInstance().GetAdPostionWebManager(para) != ECompleteStatus.Succeed || para.ResultPostion == null) return;
            MBidKeywordRules postion = new MBidKeywordRules();
            if (task.Device == EDeviceType.Mobile) { postion.CurrentMobilePostion = para.ResultPostion.Postion; postion.CurrentMobileRank = para.ResultPostion.Ranking; }
            else { postion.CurrentPostion = para.ResultPostion.Postion; postion.CurrentRank = para.ResultPostion.Ranking; }
            BBidKeywordRulesBase.Update(task.Key, postion, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = task.KeywordId } });
            OperatorUI.UpdateUI(null, new BidUpdateUIEvent(EBidUpdateUIType.UpdateKeywordStatus)
            {
                KeywordId = task.KeywordId,
                Device = task.Device,
                IsAdPostion = true,
                AdPostion = para.ResultPostion
            });
        }
    }
}
