using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the Plan table.
    /// </summary>
    public class BPlanBase : BTableBase<DPlan, MPlan, EPlan>
    {
        protected static DPlan mDPlan = mDal;
    }
}
