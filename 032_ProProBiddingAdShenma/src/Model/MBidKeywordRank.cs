/*
 * Plain data holder pairing a keyword rank with a position type and a bidding way.
 */
using Pro.Model.Bidding;


namespace Pro.ProBiddingAd.Shenma.Model
{
    public class MBidKeywordRank
    {
        public int Rank { get; set;}
        public EPostionType PostionType { get; set;}
        public EBiddingWays Way { get; set; }
    }
}
