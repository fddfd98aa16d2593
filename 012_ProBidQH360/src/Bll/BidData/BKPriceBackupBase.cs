using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the KPriceBackup table.
    /// </summary>
    public class BKPriceBackupBase : BTableBase<DKPriceBackup, MKPriceBackup, EKPriceBackup>
    {
        protected static DKPriceBackup mDKPriceBackup = mDal;
    }
}
