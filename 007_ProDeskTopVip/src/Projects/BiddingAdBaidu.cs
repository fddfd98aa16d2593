namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 百度调价 (030): keyword bidding on Baidu.
        /// </summary>
        private static readonly Entry BiddingAdBaidu = Of<Pro.ProBiddingAd.Baidu.ProjectMain>(30);
    }
}
