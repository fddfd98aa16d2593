namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 神马竞价 (015): the Shenma bid client's keyword bidding page.
        /// </summary>
        private static readonly Entry BidShenma = Of<Pro.BidShenma.Client.ProjectMain>(24);
    }
}
