using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of the KPriceBackupDetail table.
    /// </summary>
    public class BKPriceBackupDetailBase : BTableBase<DKPriceBackupDetail, MKPriceBackupDetail, EKPriceBackupDetail>
    {
        protected static DKPriceBackupDetail mDKPriceBackupDetail = mDal;
    }
}
