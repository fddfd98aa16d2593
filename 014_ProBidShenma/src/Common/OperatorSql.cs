using System;
using Pro.Bidding.BidHandler;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// The bid client's operation log: lines for the log panel the main page shows (it subscribes to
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
            if (!string.IsNullOrEmpty(e.log)) BidShenmaLog.BidShenmaTask.Print.Info(e.log);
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
                BidShenmaLog.Common.Print.Error("UpdateUI", ex);
            }
        }
    }
}
