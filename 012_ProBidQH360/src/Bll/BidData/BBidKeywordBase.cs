using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the BidKeyword table.
    /// </summary>
    public class BBidKeywordBase : BTableBase<DBidKeyword, MBidKeyword, EBidKeyword>
    {
        protected static DBidKeyword mDBidKeyword = mDal;
    }
}
