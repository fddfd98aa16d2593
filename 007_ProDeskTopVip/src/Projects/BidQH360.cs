namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 360竞价 (013): the 360 bid client's keyword bidding page.
        /// </summary>
        private static readonly Entry BidQH360 = Of<Pro.BidQH360.Client.ProjectMain>(26);
    }
}
