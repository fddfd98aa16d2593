using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the Plan table.
    /// </summary>
    public class DPlanBase : DTableBase<MPlan, EPlan>
    {
        public DPlanBase()
            : base("Plan", EPlan.PlanId)
        {
        }
    }
}
