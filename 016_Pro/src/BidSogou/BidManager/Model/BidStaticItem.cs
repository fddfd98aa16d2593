/*
 * Holds the bidding outcome for one keyword in one task: the task state fixed at construction, the
 * requested and actual bidding ways, the account and keyword ids, rank and price states, the
 * starting and final prices, and whether the target was reached. Everything except the task state
 * is a plain settable property.
 */
using Pro.BidSogou.BidManager.Enum;
using Pro.Bidding.Enum;
using System;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;

namespace Pro.BidSogou.BidManager.Model
{
    public class BidStaticItem
    {
        public BidStaticItem(AdTaskState _state, long _keywordid, EBiddingWays way)
        {
            // RealBidWay starts as -1 cast to the enum rather than the default 0, so it differs
            // from the requested BidWay until something assigns it.
            RealBidWay = (EBiddingWays)(-1);
            this._TaskState = _state;
            this.keywordId = _keywordid;
            BidWay = way;
        }

        /// <summary>
        /// 任务状态
        /// </summary>
        AdTaskState _TaskState;
        /// <summary>
        /// Only the constructor can set the task state; there is no setter.
        /// </summary>
        public AdTaskState TaskState { get { return _TaskState; } }

        /// <summary>
        /// 自订删除出价方式
        /// </summary>
        public EBiddingWays BidWay { get; set; }

        public long Taskuuid { get; set; }

        public long AccountId { get; set; }

        public long keywordId { get; set; }

        /// <summary>
        /// 排名状态(排名状态不可调)
        /// </summary>
        public int RankState { get; set; }

        /// <summary>
        /// 价格状态(价格状态不可调)
        /// </summary>
        public int PriceState { get; set; }

        /// <summary>
        /// 最初价格
        /// </summary>
        public decimal IniPrice { get; set; }

        /// <summary>
        /// 最终价格
        /// </summary>
        public decimal FinilPrice { get; set; }

        /// <summary>
        /// 是否达到目标
        /// </summary>
        public bool EnqualTarget { get; set; }

        /// <summary>
        /// 自订删除出价方式
        /// </summary>
        public EBiddingWays RealBidWay { get; set; }

        /// <summary>
        /// 分时URL定义出价方式
        /// </summary>
        public EOutOfTimeInterval OutOfTimeIntervalWay { get; set; }
    }
}
