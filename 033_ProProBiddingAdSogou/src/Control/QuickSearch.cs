namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// The quick-search filter kinds of the Sogou bidding pages. None is 0 and applies no filter.
    /// </summary>
    public enum EQuickSearch
    {
        None,
        HaveBid,
        NotBid,
        BiddingPause,
        BiddingStatus,
        BiddingWay,
        BiddingCompleteStatus,
        Quality,
        MatchType,
        RankOrder,
        PriceOrder,
        BiddingDevice
    }

    /// <summary>
    /// One quick search: its kind and its argument (a value, or an array of accepted values for IN filters).
    /// </summary>
    public class MSearch
    {
        public EQuickSearch Type { get; set; }
        public object Value { get; set; }
    }
}
