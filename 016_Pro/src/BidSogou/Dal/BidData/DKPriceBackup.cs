namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份 数据访问类；查询与写入都来自 DKPriceBackupBase。
    /// </summary>
    public class DKPriceBackup : DKPriceBackupBase
    {
    }
}
