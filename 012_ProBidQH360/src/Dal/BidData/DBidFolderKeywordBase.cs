using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the BidFolderKeyword table.
    /// </summary>
    public class DBidFolderKeywordBase : DTableBase<MBidFolderKeyword, EBidFolderKeyword>
    {
        public DBidFolderKeywordBase()
            : base("BidFolderKeyword", EBidFolderKeyword.Folderuuid, EBidFolderKeyword.KeywordID)
        {
        }
    }
}
