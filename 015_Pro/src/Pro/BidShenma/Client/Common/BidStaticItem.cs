using Pro.Bidding.Enum;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 一个关键词一次出价的结果：状态、出价方式、出价前后的价格与排名的变化、是否到了目标排名。
    /// </summary>
    public class BidStaticItem
    {
        private AdTaskState _state = AdTaskState.Fail;

        public BidStaticItem(AdTaskState _state, long _keywordid, BidEnum.EBiddingWays way)
        {
            this._state = _state;
            keywordId = _keywordid;
            BidWay = way;
        }

        public AdTaskState TaskState
        {
            get { return _state; }
        }

        public BidEnum.EBiddingWays BidWay { get; set; }
        public long Taskuuid { get; set; }
        public long keywordId { get; set; }
        public int RankState { get; set; }
        public decimal PriceState { get; set; }
        public decimal IniPrice { get; set; }
        public decimal FinilPrice { get; set; }
        public bool EnqualTarget { get; set; }
    }
}
