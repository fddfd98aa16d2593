using System.Windows.Controls;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// Panel of the bidding module that ProjectMain keeps beside its pages.
    /// </summary>
    public class BiddingControl : UserControl
    {
    }
}
