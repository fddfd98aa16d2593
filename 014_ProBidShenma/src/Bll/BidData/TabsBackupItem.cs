/*
 * Holds backed-up tab rules, tabs and tab relations as three lists; IsNull reports whether any of
 * them is missing or empty.
 */
using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Bll.BidData
{
    public class TabsBackupItem
    {
        public List<MKTabRuleBackupDetail> RulesBackupDetails;

        public List<MKTabBackupDetail> Tabs;

        public List<MKTabRelationBackupDetail> TabRelations;

        public bool IsNull
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // False only when all three lists are non-null and non-empty; two rules, one tab
                // and zero relations gives true.
                if (this.RulesBackupDetails != null && this.RulesBackupDetails.Count > 0 && this.Tabs != null && this.Tabs.Count > 0 && this.TabRelations != null)
                {
                    return this.TabRelations.Count <= 0;
                }
                return true;
            }
        }
    }
}
