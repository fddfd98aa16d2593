using System;
using Pro.Bidding.BidHandler;
using static Pro.Bidding.Enum.BidEnum;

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
            BidPrintLog(null, new BidPrintLogEvent(EBidLogType.Display) { log = log, Message = log, PostionType = EPostionType.PCLeft, CreateTime = DateTime.Now });
        }

        public static void BidPrintLog(object sender, BidPrintLogEvent e)
        {
            if (e == null) return;
            // A bid run's step gets its line from the run; a step with none is not shown.
            BidAlgorithm run = sender as BidAlgorithm;
            if (run != null && !e.FillFrom(run)) return;
            BidQH360Log.BidQH360.Print.Info(e.log);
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
                // A bid run's event is filled from the run (the page reads a running round as Start; 360
                // keeps one price, so both devices' go with it); other senders' pass as they are.
                BidAlgorithm run = sender as BidAlgorithm;
                if (run != null) e.FillFrom(run, ECompleteStatus.Start, true);
                UpdateUI_Event?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("UpdateUI", ex);
            }
        }
    }
}
