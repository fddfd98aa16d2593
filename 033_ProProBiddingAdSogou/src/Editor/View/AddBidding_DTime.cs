namespace Pro.ProBiddingAd.Sogou.Editor.View
{
    /// <summary>
    /// The bid schedule picker of the Sogou rule editors (BiddingRule.xaml, BiddingRuleMobile.xaml name it in this
    /// namespace): the same picker as the Shenma editors'.
    /// </summary>
    public class AddBidding_DTime : Pro.ProBiddingAd.Shenma.Editor.View.AddBidding_DTime
    {
    }
}
