namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 神马调价 (032): keyword bidding on Shenma.
        /// </summary>
        private static readonly Entry BiddingAdShenma = Of<Pro.ProBiddingAd.Shenma.ProjectMain>(32);
    }
}
