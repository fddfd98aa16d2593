using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the BidFolder table.
    /// </summary>
    public class DBidFolderBase : DTableBase<MBidFolder, EBidFolder>
    {
        public DBidFolderBase()
            : base("BidFolder", EBidFolder.Folderuuid)
        {
        }
    }
}
