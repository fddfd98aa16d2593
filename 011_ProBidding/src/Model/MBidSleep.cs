namespace Pro.Bidding.Model
{
    /// <summary>
    /// Waits of a bid run, in ms: LocalSleep between two price changes, ServiceSleep between two
    /// calls to the ad service.
    /// </summary>
    public class MBidSleep
    {
        public long LocalSleep { get; set; }

        public long ServiceSleep { get; set; }
    }

    /// <summary>
    /// A price decision: the status reached, the price to set and the price it replaces.
    /// </summary>
    public class MBidResult
    {
        public Enum.BidEnum.ECompleteStatus Status { get; set; }

        public decimal Price { get; set; }

        public decimal PrePrice { get; set; }
    }
}
