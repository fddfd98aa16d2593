using System;
using Pro.Bidding.BidHandler;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The bid client's operation log: lines for the log panel the screen shows (it subscribes to
    /// BidPrintLog_Event) and the bid core's log events.
    /// </summary>
    public class OperatorLog
    {
        public static BidPrintLogHandler BidPrintLog_Event;

        /// <summary>
        /// Shows a line in the operation log.
        /// </summary>
        public static void SetDisplayLog(string log)
        {
            BidPrintLog(null, new BidPrintLogEvent(EBidLogType.Display) { log = log, CreateTime = DateTime.Now });
        }

        public static void BidPrintLog(object sender, BidPrintLogEvent e)
        {
            if (e == null) return;
            BidQH360Log.BidQH360.Print.Info(e.log);
            BidPrintLog_Event?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Hands the bid core's screen updates to the screen that subscribed.
    /// </summary>
    public class OperatorUI
    {
        public static BidUpdateUIHandler UpdateUI_Event;

        public static void UpdateUI(object sender, BidUpdateUIEvent e)
        {
            if (e == null) return;
            try
            {
                UpdateUI_Event?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("UpdateUI", ex);
            }
        }
    }
}
