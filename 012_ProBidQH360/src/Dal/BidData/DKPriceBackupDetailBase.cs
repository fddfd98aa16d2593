using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the KPriceBackupDetail table.
    /// </summary>
    public class DKPriceBackupDetailBase : DTableBase<MKPriceBackupDetail, EKPriceBackupDetail>
    {
        public DKPriceBackupDetailBase()
            : base("KPriceBackupDetail", EKPriceBackupDetail.Backupuuid, EKPriceBackupDetail.KeywordID)
        {
        }
    }
}
