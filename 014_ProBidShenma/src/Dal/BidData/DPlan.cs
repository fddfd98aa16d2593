using Pro.BidShenma.BidManager.Enum;
using Pro.BidSqlite;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 计划
    /// </summary> 
    public class DPlan : DPlanBase
    {
    }
}
