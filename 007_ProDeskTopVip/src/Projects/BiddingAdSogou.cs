namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 搜狗调价 (033): keyword bidding on Sogou.
        /// </summary>
        private static readonly Entry BiddingAdSogou = Of<Pro.ProBiddingAd.Sogou.ProjectMain>(33);
    }
}
