using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Jwsem.qh360api.Common;
using Pro.Bidding.BidHandler;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;

namespace Pro.BidQH360.BidManager
{
    /// <summary>查看排名的方式：正常（随出价），临时（只查不出价）。</summary>
    public enum ShowRankTaskModelEnum
    {
        BidShowRankModeNormal = 0,
        BidShowRankModeTemporary = 1
    }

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
    /// 查看 360 关键词的实时排名（不改价）：要查的关键词排队，由一个后台线程逐个交给预览队列（TQueueGetPreview：
    /// 接口或浏览器预览，各按权限的并发数）查排名，查到的位置与排名记到关键词的规则中（当前位置、当前排名），并交给关键词页的行。
    /// </summary>
    public static class BidShowRankManager
    {
        private sealed class RankTask
        {
            public DBKey Key;
            public long KeywordId;
            public EDeviceType Device;
            public int Region;
        }

        private static readonly BlockingCollection<RankTask> Tasks = new BlockingCollection<RankTask>();
        private static Thread worker;
        private static Bidding.Model.Algorithm.MCancelToken current = new Bidding.Model.Algorithm.MCancelToken();

        public static BidShowRankStaticDisplay BidShowRankPCDisplay = new BidShowRankStaticDisplay();
        public static BidShowRankStaticDisplay BidShowRankMBDisplay = new BidShowRankStaticDisplay();

        /// <summary>取消所有排队中的查询。</summary>
        public static bool IsCancel { get; set; }

        /// <summary>查完一个关键词时通知界面。</summary>
        public static Action<object> TaskChanged;

        private static BidShowRankStaticDisplay Display(EDeviceType device)
        {
            return device == EDeviceType.Mobile ? BidShowRankMBDisplay : BidShowRankPCDisplay;
        }

        /// <summary>启动查排名的后台线程（只启动一次）。</summary>
        public static void IniBidShowRankManager()
        {
            lock (Tasks)
            {
                if (worker != null) return;
                worker = new Thread(Work) { IsBackground = true, Name = "BidShowRankQH360" };
                worker.Start();
            }
        }

        /// <summary>
        /// 把关键词加入查排名的队列：regions 给出各关键词查哪个地域（没有时用 region，再没有为全部地域）；
        /// isMainTask 为页面发起的查询。
        /// </summary>
        public static void SetKeywordTask(DBKey key, EDeviceType device, string region, List<long> keywordIds, bool isMainTask, Dictionary<long, string> regions)
        {
            if (key == null || keywordIds == null || keywordIds.Count == 0) return;
            IniBidShowRankManager();
            IsCancel = false;
            Display(device).AddTasks(keywordIds.Count);
            foreach (long id in keywordIds)
            {
                string r = region;
                if (regions != null && regions.ContainsKey(id)) r = regions[id];
                int code;
                Tasks.Add(new RankTask { Key = key, KeywordId = id, Device = device, Region = int.TryParse(r, out code) ? code : 0 });
            }
        }

        /// <summary>取消排队中与正在预览的查询。</summary>
        public static void CancleRankTask()
        {
            IsCancel = true;
            current.IsCancle = true;
            RankTask dropped;
            while (Tasks.TryTake(out dropped)) Display(dropped.Device).FinishOne();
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
                    BidQH360Log.Common.Print.Error("查看排名出错：" + task.KeywordId, ex);
                }
                finally
                {
                    Display(task.Device).FinishOne();
                    TaskChanged?.Invoke(null);
                }
            }
        }

        private static void ShowRank(RankTask task)
        {
            List<MBidKeyword> keywords = BBidKeyword.GetList(task.Key, new List<long> { task.KeywordId });
            if (keywords == null || keywords.Count == 0) return;
            MBidKeyword keyword = keywords[0];
            if (current.IsCancle) current = new Bidding.Model.Algorithm.MCancelToken();
            // 地域 0（没有给出）查全部地域。
            MQueue queue = new MQueue(task.Device, task.Region, keyword.KeywordID, keyword.Keyword, keyword.AccountID)
            {
                MCancle = current,
                RegionItem = task.Region == 0 ? RegionBiddingManager.AllRegionItem : RegionBiddingManager.GetRegionItemByCode(task.Region.ToString())
            };
            queue = TQueueGetPreview.RunQueueTask(queue);
            if (queue == null || !queue.HavePostion() || queue.ResultPostion == null) return;
            MBidKeywordRules postion = new MBidKeywordRules();
            if (task.Device == EDeviceType.Mobile) { postion.CurrentMobilePostion = queue.ResultPostion.Postion; postion.CurrentMobileRank = queue.ResultPostion.Ranking; }
            else { postion.CurrentPostion = queue.ResultPostion.Postion; postion.CurrentRank = queue.ResultPostion.Ranking; }
            BBidKeywordRulesBase.Update(task.Key, postion, new List<Pro.BidSqlite.SqlWhere>
            {
                new Pro.BidSqlite.SqlWhere { ColumnName = Pro.BidQH360.Model.BidData.ColumnName.EBidKeywordRules.KeyWordID.ToString(), Search = Pro.BidSqlite.SearchSign.Equal, Value = task.KeywordId }
            });
            // 关键词页按设备把查到的位置与排名放进电脑排名/移动排名（OnBidUpdateUI）。
            OperatorUI.UpdateUI(null, new BidUpdateUIEvent(EBidUpdateUIType.LookingTypeCustomerForKeyword) { KeywordId = task.KeywordId, Device = task.Device, AdPostion = queue.ResultPostion, IsAdPostion = true });
        }
    }
}
