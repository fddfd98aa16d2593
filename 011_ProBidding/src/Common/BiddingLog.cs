using Pro.Bidding.Log;

namespace Pro.Bidding.Common
{
    /// <summary>
    /// Log channels of the bidding core, each made on first use: Common for the helpers, Bidding
    /// for the bid runs, BidPrice for the price changes.
    /// </summary>
    public class BiddingLog
    {
        private static MyLogParent common;
        private static MyLogParent bidding;
        private static MyLogParent bidPrice;

        public static MyLogParent Common => common ??= new MyLogParent(MyLogParent.DefaultLogLevel, null, "bidding_common");

        public static MyLogParent Bidding => bidding ??= new MyLogParent(MyLogParent.DefaultLogLevel, null, "bidding");

        public static MyLogParent BidPrice => bidPrice ??= new MyLogParent(MyLogParent.DefaultLogLevel, null, "bidprice");
    }
}
