using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.BidSogou.Model.BidTaskRecord;

// The bid manager (BidSougouManager) and the data writer (OperatorDB) name some engine steps differently
// from the classes that hold them; these members hand on to the step under its own name.

namespace Pro.BidSogou.Model.BidTask
{
    public partial class MTask
    {
        /// <summary>
        /// The task as a history record (ConvertMTaskRecord).
        /// </summary>
        internal MTaskRecord ConvertToMTaskRecord()
        {
            return ConvertMTaskRecord();
        }

        /// <summary>
        /// The task as a history record (ConvertMTaskRecord).
        /// </summary>
        internal MTaskRecord GetMTaskRecord()
        {
            return ConvertMTaskRecord();
        }
    }
}

namespace Pro.BidSogou.Bll.BidTask
{
    using Pro.BidSogou.Model.BidTask;

    public partial class BTask
    {
        /// <summary>
        /// The task due next (GetRecentlyTask).
        /// </summary>
        internal static MTask GetBidTask()
        {
            return GetRecentlyTask();
        }

        /// <summary>
        /// The run task of a task: its rule, marked running (GetMBidRunTask).
        /// </summary>
        internal static MBidRunTask ParseBidRunTask(MTask mTask)
        {
            return GetMBidRunTask(mTask);
        }
    }
}

namespace Pro.BidSogou.Common
{
    public partial class OperatorDB
    {
        /// <summary>
        /// The bid engine's database events (UpdateBidDB).
        /// </summary>
        internal static void UpdateDB(object c, BidUpdateDBEvent e)
        {
            UpdateBidDB(c, e);
        }
    }

    public partial class OperatorLog
    {
        /// <summary>
        /// The bid engine's log events (BidPrintLog).
        /// </summary>
        internal static void DisPlayLog_Event(object c, BidPrintLogEvent e)
        {
            BidPrintLog(c, e);
        }
    }
}
