using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// SQL of the KPriceBackup table.
    /// </summary>
    public class DKPriceBackupBase : DTableBase<MKPriceBackup, EKPriceBackup>
    {
        public DKPriceBackupBase()
            : base("KPriceBackup", EKPriceBackup.Backupuuid)
        {
        }
    }
}
