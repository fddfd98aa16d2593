/*
 * Declares DPlan, a subclass of DPlanBase that adds no members of its own.
 */
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    public class DPlan:DPlanBase
    {
        /// <summary>
        /// Implicitly calls DPlanBase's parameterless constructor and adds no setup.
        /// </summary>
        public DPlan()
        {}
    }
}
