using Pro.ProBiddingAd.Sogou.CenterGrid;

namespace Pro.ProBiddingAd.Sogou
{
    public partial class ProjectMain
    {
        /// <summary>
        /// The bidding settings page (调价设置). The keyword-bidding page BiddingSettings (no XAML in the repo) and the
        /// analysis page BiddingAnalyzes (its Sogou analysis layer is absent) are not built (README, "Left out").
        /// </summary>
        partial void AddPages()
        {
            setButton("But_BiddingSogouSystemSet", "调价设置", true, new BiddingSystemSet(), null);
        }
    }
}
