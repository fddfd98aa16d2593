using Pro.BidQH360.BidManager.Enum;
using Pro.Bidding.Enum;

namespace Pro.BidQH360.BidManager.Model
{
    /// <summary>
    /// Outcome of one keyword's bidding run; TaskState is fixed at construction, while every other
    /// field can still be set after the object is built.
    /// </summary>
    public class BidStaticItem
    {
        /// <summary>
        /// The chosen bidding method goes into BidWay only; RealBidWay stays 无 until a caller
        /// assigns the method actually used, so the two may differ.
        /// </summary>
        public BidStaticItem(AdTaskState _state, long _keywordid, BidEnum.EBiddingWays way)
        {
            TaskState = _state;
            keywordId = _keywordid;
            BidWay = way;
        }
        /// <summary>
        /// Get-only, so a finished item cannot change its task state; a new state needs a new item.
        /// </summary>
        public AdTaskState TaskState { get; }
        /// <summary>
        /// 竞价方式
        /// </summary>
        public BidEnum.EBiddingWays BidWay { get; set; }
        /// <summary>
        /// 任务id
        /// </summary>
        public long Taskuuid { get; set; }
        /// <summary>
        /// 账户id
        /// </summary>
        public long AccountId { get; set; }
        /// <summary>
        /// 关键词id
        /// </summary>
        public long keywordId { get; set; }
        /// <summary>
        /// 排名状态
        /// </summary>
        public int RankState { get; set; }
        /// <summary>
        /// 出价状态
        /// </summary>
        public int PriceState { get; set; }
        /// <summary>
        /// 出价开始时出价
        /// </summary>
        public decimal IniPrice { get; set; }
        /// <summary>
        /// 出价结束时出价
        /// </summary>
        public decimal FinilPrice { get; set; }
        /// <summary>
        /// 是否满足出价目标
        /// </summary>
        public bool EnqualTarget { get; set; }
        /// <summary>
        /// 当前真正的竞价方式
        /// </summary>
        public BidEnum.EBiddingWays RealBidWay { get; set; } = BidEnum.EBiddingWays.无;
        /// <summary>
        /// 超时间隔处理方式
        /// </summary>
        public EOutOfTimeInterval OutOfTimeIntervalWay { get; set; } = EOutOfTimeInterval.不决策;
    }
}
