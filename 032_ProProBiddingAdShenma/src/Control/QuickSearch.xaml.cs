/*
 * Lists the quick-search filter choices; None is 0 and the rest follow in declaration order.
 */
namespace Pro.ProBiddingAd.Shenma.Control
{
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
}
