namespace Pro.BidSogou.Common
{
    /// <summary>
    /// Fixed texts the bid layer splits and joins with.
    /// </summary>
    public static class ConstBidDef
    {
        /// <summary>
        /// Separator of the labels of a host name ("www.example.com").
        /// </summary>
        public const string DomainSplit = ".";
    }
}
