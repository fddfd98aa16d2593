using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidQH360.BidManager.Model;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 一批出价（单次或循环）的统计，监控面板与页面下方的计数显示它。
    /// </summary>
    public class BidStaticDisplay
    {
        public DateTime StartDate { get; set; } = DateTime.Now;
        public DateTime? EndDate { get; set; }
        /// <summary>这批出价的关键词数。</summary>
        public int AllKeyword { get; set; }
        /// <summary>已出完价的关键词数。</summary>
        public int FinishCount { get; set; }
        /// <summary>排名变了的关键词数。</summary>
        public int RankChangeCount { get; set; }
        /// <summary>改了价的关键词数（加价与降价）。</summary>
        public int PriceChangeCount { get; set; }
        public int AddPriceCount { get; set; }
        public int PriceDownCount { get; set; }
        /// <summary>按词加价的个数。</summary>
        public int WordAddPriceCount { get; set; }
        /// <summary>自动调价的任务数、成功数、失败数。</summary>
        public int AutoPTBCount { get; set; }
        public int FinishPTBCount { get; set; }
        public int FailPTBCount { get; set; }
        /// <summary>没有设置专家规则的关键词数。</summary>
        public int ExpertNotSetCount { get; set; }
        /// <summary>暂停的关键词数。</summary>
        public int StopKeywordCount { get; set; }
        /// <summary>在监控中的关键词数。</summary>
        public int StartMonitorCount { get; set; }
        /// <summary>每分钟出完价的关键词数。</summary>
        public double Speed { get; set; }
        /// <summary>剩余的分钟数。</summary>
        public double SchedulRemaining { get; set; }
    }

    /// <summary>
    /// 一类（单次或循环）出价中的关键词：正在出价的（DicBidingTasks）与已完成、暂停、失败的，并按它们更新统计。
    /// </summary>
    public class BidSingleTasks
    {
        private readonly object sync = new object();
        private readonly bool isSingle;

        public BidSingleTasks(bool isSingle)
        {
            this.isSingle = isSingle;
        }

        /// <summary>正在出价的关键词。</summary>
        public Dictionary<long, BidStaticItem> DicBidingTasks { get; } = new Dictionary<long, BidStaticItem>();

        private readonly Dictionary<long, BidStaticItem> finished = new Dictionary<long, BidStaticItem>();
        private readonly HashSet<long> paused = new HashSet<long>();
        private readonly HashSet<long> failed = new HashSet<long>();

        /// <summary>这一类出价的统计。</summary>
        public BidStaticDisplay Display { get; private set; } = new BidStaticDisplay();

        /// <summary>统计变化时（sender 为 Display）。</summary>
        public event EventHandler Changed;

        public int Count
        {
            get { lock (sync) return DicBidingTasks.Count; }
        }

        /// <summary>开始一批出价：重新统计这些关键词。</summary>
        public void SetTasks(List<long> keywordIds)
        {
            lock (sync)
            {
                DicBidingTasks.Clear();
                finished.Clear();
                paused.Clear();
                failed.Clear();
                Display = new BidStaticDisplay();
                foreach (long id in (keywordIds ?? new List<long>()).Distinct())
                    DicBidingTasks[id] = new BidStaticItem(Pro.BidQH360.BidManager.Enum.AdTaskState.Start, id, Pro.Bidding.Enum.BidEnum.EBiddingWays.Match);
                Display.AllKeyword = DicBidingTasks.Count;
            }
            Changed?.Invoke(Display, EventArgs.Empty);
        }

        public bool Contains(long keywordId)
        {
            lock (sync) return DicBidingTasks.ContainsKey(keywordId);
        }

        internal void Pause(IEnumerable<long> keywordIds)
        {
            lock (sync)
            {
                foreach (long id in keywordIds)
                {
                    if (!DicBidingTasks.Remove(id)) continue;
                    paused.Add(id);
                    Display.StopKeywordCount++;
                }
                EndIfDone();
            }
            Changed?.Invoke(Display, EventArgs.Empty);
        }

        internal void Fail(IEnumerable<long> keywordIds)
        {
            lock (sync)
            {
                foreach (long id in keywordIds)
                {
                    if (!DicBidingTasks.ContainsKey(id) || !failed.Add(id)) continue;
                    if (isSingle) DicBidingTasks.Remove(id);
                    Display.ExpertNotSetCount++;
                }
                EndIfDone();
            }
            Changed?.Invoke(Display, EventArgs.Empty);
        }

        /// <summary>单次出价的关键词都不在出价中时，这批出价结束。</summary>
        private void EndIfDone()
        {
            if (isSingle && DicBidingTasks.Count == 0 && !Display.EndDate.HasValue) Display.EndDate = DateTime.Now;
        }

        /// <summary>
        /// 一个关键词出完一次价：单次出价的移出正在出价的关键词，循环出价的留下；按出价前后的价格与排名计数。
        /// </summary>
        internal void Finish(BidStaticItem item)
        {
            lock (sync)
            {
                if (!DicBidingTasks.ContainsKey(item.keywordId)) return;
                if (isSingle) DicBidingTasks.Remove(item.keywordId);
                // A looping keyword counts once, however many rounds it runs, by its latest round.
                BidStaticItem last;
                if (finished.TryGetValue(item.keywordId, out last)) Tally(last, -1);
                else Display.FinishCount++;
                finished[item.keywordId] = item;
                Tally(item, 1);
                double minutes = (DateTime.Now - Display.StartDate).TotalMinutes;
                Display.Speed = minutes > 0 ? Display.FinishCount / minutes : 0;
                int left = Math.Max(0, Display.AllKeyword - Display.FinishCount);
                Display.SchedulRemaining = Display.Speed > 0 ? left / Display.Speed : 0;
                EndIfDone();
            }
            Changed?.Invoke(Display, EventArgs.Empty);
        }

        /// <summary>按一个关键词一次出价前后的价格与排名计数（by 为 1 计入，-1 撤去）。</summary>
        private void Tally(BidStaticItem item, int by)
        {
            if (item.RankState != 0) Display.RankChangeCount += by;
            if (item.PriceState != 0 || item.FinilPrice != item.IniPrice) Display.PriceChangeCount += by;
            if (item.FinilPrice > item.IniPrice) Display.AddPriceCount += by;
            else if (item.FinilPrice < item.IniPrice) Display.PriceDownCount += by;
        }
    }

    /// <summary>
    /// 出价任务的显示：正在出价的单次与循环关键词与它们的统计。
    /// </summary>
    public static class BidDisplayTasks
    {
        /// <summary>单次出价。</summary>
        public static BidSingleTasks mSingleTasks { get; } = new BidSingleTasks(true);

        /// <summary>循环出价。</summary>
        public static BidSingleTasks mLoopTasks { get; } = new BidSingleTasks(false);

        public static int CurrentSingleCount => mSingleTasks.Count;

        public static int CurrentLoopCount => mLoopTasks.Count;

        /// <summary>有关键词在出价（定时恢复备份前询问用户）。</summary>
        public static bool IsBiding()
        {
            return CurrentSingleCount + CurrentLoopCount > 0;
        }

        /// <summary>开始一批单次出价。</summary>
        public static void IniSingleTasks(List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return;
            mSingleTasks.SetTasks(keywordIds);
        }

        /// <summary>开始一批循环出价。</summary>
        public static void IniLoopTasks(List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return;
            mLoopTasks.SetTasks(keywordIds);
        }

        /// <summary>关键词的出价暂停（或取消）了。</summary>
        public static void SetTasksPause(List<long> keywordIds)
        {
            if (keywordIds == null) return;
            mSingleTasks.Pause(keywordIds);
            mLoopTasks.Pause(keywordIds);
        }

        /// <summary>关键词出价失败（找不到、未监控、没有专家规则）。</summary>
        public static void SetTaskFail(List<long> keywordIds)
        {
            if (keywordIds == null) return;
            mSingleTasks.Fail(keywordIds);
            mLoopTasks.Fail(keywordIds);
        }

        /// <summary>关键词出完一次价。</summary>
        public static void SetTasksFinish(BidStaticItem item)
        {
            if (item == null) return;
            mSingleTasks.Finish(item);
            mLoopTasks.Finish(item);
        }
    }
}
