/*
 * Holds the outcome of one keyword's bid task: its task state, keyword id and bidding way, plus
 * stage flags for the rank and price steps. It also keeps the price before and after bidding, and
 * whether the target was reached. The task state can only be set through the constructor.
 */
using Pro.Bidding.Enum;

namespace Pro.BidSogou.Client.Common
{
    public class BidStaticItem
    {
        /// <summary>
        /// Fail is the state an item holds if nothing else is given.
        /// </summary>
        private AdTaskState _state = AdTaskState.Fail;

        /// <summary>
        /// 构建
        /// </summary>
        /// <param name="way">出价方式</param>
        public BidStaticItem(AdTaskState _state, long _keywordid, BidEnum.EBiddingWays way)
        {
            this._state = AdTaskState.Fail;
            this._state = _state;
            keywordId = _keywordid;
            BidWay = way;
        }

        /// <summary>
        /// There is no setter, so the state passed to the constructor stays fixed for the item's
        /// lifetime.
        /// </summary>
        public AdTaskState TaskState
        {
            get { return _state; }
        }

        public BidEnum.EBiddingWays BidWay { get; set; }

        public long Taskuuid { get; set; }

        public long keywordId { get; set; }
        /// <summary>
        /// 0 出价成功,1 设置排位，2 完成
        /// </summary>
        public int RankState { get; set; }
        /// <summary>
        /// 0 出价成功,1 设置价格，2 完成
        /// </summary>
        public int PriceState { get; set; }

        /// <summary>
        /// 出价前价格
        /// </summary>
        public decimal IniPrice { get; set; }
        /// <summary>
        /// 出价后的价格
        /// </summary>
        public decimal FinilPrice { get; set; }
        /// <summary>
        /// 是否(价格或排位)已经到达出价的目标
        /// </summary>
        public bool EnqualTarget { get; set; }
    }

    
}
