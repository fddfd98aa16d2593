using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    /// <summary>
    /// The bid modes the analysis window names, as the ways the Sogou rule editors store: the two looping ways
    /// (精准调价 on the search page, 超级调价 on mobile) run again after the rule's interval, the two single ways once.
    /// </summary>
    public static class BidingType
    {
        public const EBiddingWays RegularBiding = EBiddingWays.循环出价;
        public const EBiddingWays Once = EBiddingWays.调整一次;
        public const EBiddingWays Fast = EBiddingWays.单次出价;
        public const EBiddingWays Super = EBiddingWays.循环点击;
    }
}
