namespace Pro.Bidding.BidPermission
{
    /// <summary>
    /// The bidding rights of the signed-in product licence (copied from the service's
    /// PermissionBid): how many keywords and accounts may bid, how many bid threads and API
    /// channels run, and which features are open. A new Permission grants nothing.
    /// </summary>
    public class Permission
    {
        /// <summary>Keywords that may bid at once.</summary>
        public int KeywordAdCount { get; set; }

        /// <summary>Bid tasks run at the same time.</summary>
        public int ThreadCount { get; set; }

        /// <summary>Accounts that may bid.</summary>
        public int AccountCount { get; set; }

        /// <summary>Rank read through the search page.</summary>
        public bool IsSearch { get; set; }

        /// <summary>Rank read through the platform API.</summary>
        public bool IsAPI { get; set; }

        /// <summary>Rank read through the preview tool.</summary>
        public bool IsView { get; set; }

        /// <summary>Parallel API channels for rank reads.</summary>
        public int ApichanelCount { get; set; }

        /// <summary>Bid memory (remember the winning price) is open.</summary>
        public bool IsMemory { get; set; }

        public bool IsDecode { get; set; }

        public bool IsNoRAd { get; set; }

        public bool IsNoTipAd { get; set; }

        /// <summary>
        /// Bidding below the first page (the "not bid" algorithm) is turned off.
        /// </summary>
        public bool IsDisNotBid { get; set; }
    }
}
