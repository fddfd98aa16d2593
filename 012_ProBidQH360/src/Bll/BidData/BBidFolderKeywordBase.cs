using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the BidFolderKeyword table.
    /// </summary>
    public class BBidFolderKeywordBase : BTableBase<DBidFolderKeyword, MBidFolderKeyword, EBidFolderKeyword>
    {
        protected static DBidFolderKeyword mDBidFolderKeyword = mDal;
    }
}
