namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 查询语句的类型: only the table, with the default joins, or with the full report.
    /// </summary>
    public enum SelectCommandType
    {
        Lite,
        Default,
        FullReport
    }
}
