namespace Pro.BidShenma.Model.Config.ColumnName
{
    /// <summary>
    /// 表 Config（配置项）的列，成员名即列名。
    /// </summary>
    public enum EConfig
    {
        Configuuid,
        Parentuuid,
        ItemType,
        ItemValue,
        Index,
        Description,
        UpdateTime,
        CreateTime
    }
}
