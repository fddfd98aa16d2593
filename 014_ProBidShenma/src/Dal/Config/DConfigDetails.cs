namespace Pro.BidShenma.Dal.Config
{
    /// <summary>
    /// 配置项明细 数据访问类；查询与写入都来自 DConfigDetailsBase。
    /// </summary>
    public class DConfigDetails : DConfigDetailsBase
    {
    }
}
