using Pro.ProBiddingAd.Sogou.CenterGrid;

namespace Pro.ProBiddingAd.Sogou
{
    public partial class ProjectMain
    {
        /// <summary>
        /// The module's pages, as the Shenma bidding module shows its own: the keyword-bidding page (关键词调价) first and
        /// opened by default, then the analysis page (调价分析) and the bidding settings page (调价设置).
        /// </summary>
        partial void AddPages()
        {
            setButton("But_Project", "关键词调价", true, new BiddingSettings(), null);
            setButton("But_Analyze", "调价分析", false, new BiddingAnalyzes(), null);
            setButton("But_BiddingSogouSystemSet", "调价设置", false, new BiddingSystemSet(), null);
        }
    }
}
