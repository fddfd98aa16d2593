/*
 * Writes an array of plans into a string builder as their text forms joined by a line marker, or
 * writes "success" when the array is null or empty.
 */
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.DalSqlite.Common;
using Pro.DalInterface.Shenma;
using Pro.Model.Shenma;

namespace Pro.DalSqlite.Shenma
{ 
    public partial class DPlan:DParentInterface,IPlan
    {
#pragma warning restore 1591      

#pragma warning disable 1591
        
        
        private void AppendPlans(EPlan[] o, MySqlString sb)
		{
			if (o == null || o.Length==0)
			{
				sb.Append("success");
				return;
			}
			
			foreach (EPlan obj in o)
			{
				sb.Append(obj.ToString() + "__PRO_LINE_MARK__");				
			}
            
			// Called on the trailing marker, since the loop appends one after every plan.
			sb.RemoveLast("__PRO_LINE_MARK__");
		}
    }
}
