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
            // A bid run's step gets its line from the run; a step with none is not shown.
            BidAlgorithm run = sender as BidAlgorithm;
            if (run != null && !e.FillFrom(run)) return;
            if (!string.IsNullOrEmpty(e.log)) BidShenmaLog.BidShenmaTask.Print.Info(e.log);
            BidPrintLog_Event?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Hands the bid core's screen updates to the screen that subscribed, a bid run's filled with what
    /// the page reads (BidUpdateUIEvent.FillFrom).
    /// </summary>
    public class OperatorUI
    {
        public static BidUpdateUIHandler UpdateUI_Event;

        public static void UpdateUI(object sender, BidUpdateUIEvent e)
        {
            if (e == null) return;
            try
            {
                // A bid run's event is filled from the run (the page, BidKeywordSet.ExportAndMenus, reads a running
                // round as 已下线; only the rule's device's prices go with it); other senders' pass as they are.
                BidAlgorithm run = sender as BidAlgorithm;
                if (run != null) e.FillFrom(run, Pro.Bidding.Enum.BidEnum.ECompleteStatus.已下线, false);
                UpdateUI_Event?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Common.Print.Error("UpdateUI", ex);
            }
        }
    }
}
