using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the BidKeywordRules table.
    /// </summary>
    public class BBidKeywordRulesBase : BTableBase<DBidKeywordRules, MBidKeywordRules, EBidKeywordRules>
    {
        protected static DBidKeywordRules mDBidKeywordRules = mDal;
    }
}
