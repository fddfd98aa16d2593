/*
 * Compares keyword rules by KeyWordID alone, so hash sets and LINQ Distinct treat rules sharing an
 * ID as one; both arguments must be non-null.
 */
using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public class BidFolderOfKeywordCompare : IEqualityComparer<MBidKeywordRules>
    {
        #region IEqualityComparer<MBidKeywordRules> 成员

        public bool Equals(MBidKeywordRules x, MBidKeywordRules y)
        {
            return x.KeyWordID == y.KeyWordID;
        }

        public int GetHashCode(MBidKeywordRules obj)
        {
            // A null KeyWordID hashes to 0.
            return ((object)obj.KeyWordID)?.GetHashCode() ?? 0;
        }

        #endregion
    }
}
