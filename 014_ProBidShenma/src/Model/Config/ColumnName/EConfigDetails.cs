namespace Pro.BidShenma.Model.Config.ColumnName
{
    /// <summary>
    /// 表 ConfigDetails（配置项明细）的列，成员名即列名。
    /// </summary>
    public enum EConfigDetails
    {
        Itemuuid,
        Configuuid,
        ItemType,
        ItemValue,
        Description,
        UpdateTime,
        CreateTime
    }
}
