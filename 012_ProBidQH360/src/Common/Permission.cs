namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The bidding rights of the signed-in user's licence, copied from the licence service's answer
    /// (AppGlobal.UpdateUserRight); all off until a licence grants them.
    /// </summary>
    public class Permission
    {
        /// <summary>
        /// Rank queries through the platform's API.
        /// </summary>
        public bool IsAPI { get; set; }

        /// <summary>
        /// Rank queries through the search page preview.
        /// </summary>
        public bool IsView { get; set; }

        /// <summary>
        /// No limit on the number of bidding keywords.
        /// </summary>
        public bool IsNoLimitKeyword { get; set; }

        /// <summary>
        /// Number of keywords that may bid.
        /// </summary>
        public int KeywordAdCount { get; set; }

        public int ThreadCount { get; set; }
    }
}
