namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份
    /// </summary>
    public class DKPriceBackup : DKPriceBackupBase
    {
    }
}
