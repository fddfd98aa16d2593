namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The row index of the Sogou bid analysis grid (CenterGrid/biddinganalyzes), apart from the keyword-bidding page's.
    /// </summary>
    public class BiddingAnalyzesDataHelper : GridDataIndex<BiddingAnalyzesDataHelper>
    {
    }
}
