/*
 * Compares keyword rules by KeyWordID alone, so hash sets and Distinct treat rules sharing an ID
 * as one.
 */
using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    public class BidFolderOfKeywordCompare : System.Collections.Generic.IEqualityComparer<Pro.BidQH360.Model.BidData.MBidKeywordRules>
	{
		public bool Equals(Pro.BidQH360.Model.BidData.MBidKeywordRules x, Pro.BidQH360.Model.BidData.MBidKeywordRules y)
		{
			return x.KeyWordID == y.KeyWordID;
		}
		public int GetHashCode(Pro.BidQH360.Model.BidData.MBidKeywordRules obj)
		{
			object id = obj.KeyWordID;
			// A null ID hashes to 0, matching Equals, where two null IDs compare equal.
			return id == null ? 0 : id.GetHashCode();
		}
	}
}
