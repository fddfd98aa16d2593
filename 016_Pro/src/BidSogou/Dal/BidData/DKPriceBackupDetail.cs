namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份明细 数据访问类；查询与写入都来自 DKPriceBackupDetailBase。
    /// </summary>
    public class DKPriceBackupDetail : DKPriceBackupDetailBase
    {
    }
}
