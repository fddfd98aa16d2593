namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The row index of the Sogou keyword-bidding page's grid (CenterGrid/BiddingSettings), apart from the analysis page's.
    /// </summary>
    public class BiddingSettingsDataHelper : GridDataIndex<BiddingSettingsDataHelper>
    {
    }
}
