using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the BidFolder table.
    /// </summary>
    public class BBidFolderBase : BTableBase<DBidFolder, MBidFolder, EBidFolder>
    {
        protected static DBidFolder mDBidFolder = mDal;
    }
}
