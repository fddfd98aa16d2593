using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Sogou.Model
{
    /// <summary>
    /// A keyword's last known rank: its position type and the rank within it (the page's rank sort reads it).
    /// </summary>
    public class MBidKeywordRank
    {
        public int Rank { get; set; }
        public EPostionType PostionType { get; set; }
    }
}
