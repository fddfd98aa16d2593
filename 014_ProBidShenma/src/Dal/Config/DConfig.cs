namespace Pro.BidShenma.Dal.Config
{
    /// <summary>
    /// 配置项 数据访问类；查询与写入都来自 DConfigBase。
    /// </summary>
    public class DConfig : DConfigBase
    {
    }
}
