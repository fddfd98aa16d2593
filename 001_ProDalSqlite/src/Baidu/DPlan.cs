/*
 * Appends each plan's ToString text to the given MySqlString, separated by commas, or appends "no
 * plan" when the array is null or empty.
 */
using System.Linq;
using Pro.Common;
using Pro.DalInterface.Baidu;
using Pro.DalSqlite.Common;
using Pro.BidSqlite;
using Pro.Model;
using Pro.Model.Baidu;
namespace Pro.DalSqlite.Baidu
{
    public partial class DPlan : DParentInterface, IPlan
    {
        private void SetPlanList(EPlan[] eplist, MySqlString sbld)
        {
            if (eplist == null || eplist.Length == 0)
            {
                sbld.Append("no plan");
                return;
            }
            foreach (EPlan plan in eplist)
            {
                // Every plan, including the last, is followed by a comma, so the text ends with
                // one before the RemoveLast call below.
                sbld.Append(plan.ToString() + ",");
            }
            sbld.RemoveLast(",");
        }
    }
}
