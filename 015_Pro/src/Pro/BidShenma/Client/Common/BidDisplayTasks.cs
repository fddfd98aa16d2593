using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.BidHandler;

namespace Pro.Bidding.BidHandler
{
    /// <summary>
    /// 一批出价任务的进度：总任务、已完成、出错、跳过的个数；Status 小于 0 表示这批任务已停止。
    /// </summary>
    public class BidProgressEvent : EventArgs
    {
        public int AllTask { get; set; }
        public int FinishTask { get; set; }
        public int RealFinishTask { get; set; }
        public int AllErr { get; set; }
        public int IgnoreTask { get; set; }
        public int Status { get; set; }
        /// <summary>进度的当前值与最大值、已用时间的文字（360 客户端的进度条显示它们）。</summary>
        public double Value { get; set; }
        public double MaxValue { get; set; }
        public string CostTime { get; set; }
    }

    public delegate void BidProgressHandler(object sender, BidProgressEvent e);
}

namespace Pro.BidShenma.Client.Common
{
    /// <summary>监控面板上日期的显示：AttachBinderData 为日期格式。</summary>
    public enum EBidDateRange
    {
        [Pro.Common.AttachBinderData("yyyy-MM-dd HH:mm")]
        Minute = 0
    }

    /// <summary>关键词一批出价的结果。</summary>
    public enum EKeywordBidResult
    {
        normal = 0,
        /// <summary>没有可出价（都已结束）的关键词。</summary>
        noExpense = 1
    }

    /// <summary>
    /// 一批出价（单次或循环）的统计：开始时间、关键词数、改价数、说明，监控面板显示它。
    /// </summary>
    public class BidStaticDisplay
    {
        public DateTime StartDate { get; set; } = DateTime.Now;
        public DateTime? EndDate { get; set; }
        /// <summary>监控面板上日期的显示格式（它的 AttachBinderData）。</summary>
        public EBidDateRange Daterange { get; set; } = EBidDateRange.Minute;
        public string RefershAction { get; set; } = string.Empty;
        public string Remark { get; set; } = string.Empty;
        public int KeywordCount { get; set; }
        public int EditCount { get; set; }
        public int AllTask { get; set; }
        public int NegativeCount { get; set; }
        public int AccountCount { get; set; }
    }

    /// <summary>
    /// 出价任务的显示：正在出价的单次与循环关键词、它们的进度（BidProgressChanged 在单次出价进展时、BidProgressFinished 在循环出价一轮结束时通知界面）。
    /// </summary>
    public static class BidDisplayTasks
    {
        private static readonly object sync = new object();
        private static readonly HashSet<long> singleTasks = new HashSet<long>();
        private static readonly HashSet<long> loopTasks = new HashSet<long>();
        private static readonly HashSet<long> finished = new HashSet<long>();
        /// <summary>循环出价中已出完一轮价的关键词，与它最近一轮是否改了价。</summary>
        private static readonly Dictionary<long, bool> loopFinished = new Dictionary<long, bool>();
        private static readonly HashSet<long> paused = new HashSet<long>();

        public static BidStaticDisplay SingleDisplay { get; private set; } = new BidStaticDisplay();
        public static BidStaticDisplay LoopDisplay { get; private set; } = new BidStaticDisplay();

        public static event BidProgressHandler BidProgressChanged;
        public static event BidProgressHandler BidProgressFinished;

        public static int CurrentSingleCount
        {
            get { lock (sync) return singleTasks.Count; }
        }

        public static int CurrentLoopCount
        {
            get { lock (sync) return loopTasks.Count; }
        }

        /// <summary>是否有关键词正在出价。</summary>
        public static bool IsBiding()
        {
            return CurrentSingleCount + CurrentLoopCount > 0;
        }

        /// <summary>开始一批单次出价的关键词。</summary>
        public static void IniSingleTasks(List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return;
            lock (sync)
            {
                if (singleTasks.Count == 0)
                {
                    SingleDisplay = new BidStaticDisplay { StartDate = DateTime.Now };
                    finished.Clear();
                    paused.Clear();
                }
                foreach (long id in keywordIds) singleTasks.Add(id);
                SingleDisplay.KeywordCount = singleTasks.Count + finished.Count;
                SingleDisplay.AllTask = SingleDisplay.KeywordCount;
            }
            Raise(BidProgressChanged, SingleDisplay, 0);
        }

        /// <summary>开始循环出价的关键词。</summary>
        public static void IniLoopTasks(List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return;
            lock (sync)
            {
                if (loopTasks.Count == 0) { LoopDisplay = new BidStaticDisplay { StartDate = DateTime.Now }; loopFinished.Clear(); }
                foreach (long id in keywordIds) loopTasks.Add(id);
                LoopDisplay.KeywordCount = loopTasks.Count;
                LoopDisplay.AllTask = loopTasks.Count;
            }
        }

        /// <summary>关键词出价结束（出价前后价格不同的算作改价）。</summary>
        public static void SetTasksFinish(BidStaticItem item)
        {
            if (item == null) return;
            long keywordId = item.keywordId;
            bool priceChanged = item.FinilPrice != item.IniPrice;
            bool single;
            lock (sync)
            {
                single = singleTasks.Remove(keywordId);
                if (single)
                {
                    finished.Add(keywordId);
                    if (priceChanged) SingleDisplay.EditCount++;
                    if (singleTasks.Count == 0) SingleDisplay.EndDate = DateTime.Now;
                }
                else if (loopTasks.Contains(keywordId))
                {
                    // 循环出价的关键词只计一次改价，按它最近的一轮。
                    if (loopFinished.TryGetValue(keywordId, out bool edited) && edited) LoopDisplay.EditCount--;
                    loopFinished[keywordId] = priceChanged;
                    if (priceChanged) LoopDisplay.EditCount++;
                }
            }
            if (single) Raise(BidProgressChanged, SingleDisplay, 0);
            else Raise(BidProgressFinished, LoopDisplay, 0);
        }

        /// <summary>关键词的出价暂停（不再计入正在出价）。</summary>
        public static void SetTasksPause(List<long> keywordIds)
        {
            if (keywordIds == null) return;
            lock (sync)
            {
                foreach (long id in keywordIds)
                {
                    if (singleTasks.Remove(id)) paused.Add(id);
                    loopTasks.Remove(id);
                    if (loopFinished.Remove(id, out bool edited) && edited) LoopDisplay.EditCount--;
                }
                LoopDisplay.KeywordCount = loopTasks.Count;
                if (singleTasks.Count == 0 && SingleDisplay.KeywordCount > 0 && !SingleDisplay.EndDate.HasValue) SingleDisplay.EndDate = DateTime.Now;
            }
            Raise(BidProgressChanged, SingleDisplay, -1);
        }

        private static void Raise(BidProgressHandler handler, BidStaticDisplay display, int status)
        {
            if (handler == null) return;
            BidProgressEvent e;
            lock (sync)
            {
                e = new BidProgressEvent
                {
                    AllTask = display.AllTask,
                    FinishTask = display == LoopDisplay ? loopFinished.Count : finished.Count,
                    RealFinishTask = display == LoopDisplay ? loopFinished.Count : finished.Count,
                    IgnoreTask = paused.Count,
                    Status = status < 0 ? status : (singleTasks.Count == 0 && display == SingleDisplay ? (int)EKeywordBidResult.noExpense : (int)EKeywordBidResult.normal)
                };
            }
            handler(display, e);
        }
    }
}
