using Pro.ProBiddingAd.Sogou.CenterGrid;

namespace Pro.ProBiddingAd.Sogou
{
    public partial class ProjectMain
    {
        /// <summary>
        /// Runs the due bid rounds of the Sogou keywords.
        /// </summary>
        public static BiddingSogouManager BiddingManager = new BiddingSogouManager();

        public ProjectMain()
        {
            setButton("But_BiddingSogou", "关键词调价", true, new BiddingSettings(), null);
            setButton("But_BiddingSogouAnalyzes", "调价分析", true, new BiddingAnalyzes(), null);
            setButton("But_BiddingSogouSystemSet", "调价设置", true, new BiddingSystemSet(), null);
        }
    }
}
