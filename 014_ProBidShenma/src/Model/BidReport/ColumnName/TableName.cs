namespace Pro.BidShenma.Model.BidReport.ColumnName
{
    /// <summary>
    /// Table names of the report database.
    /// </summary>
    public static class TableName
    {
        /// <summary>
        /// 关键词按天转化报告
        /// </summary>
        public const string KeywordDayConvReport = "KeywordDayConvReport";
    }
}
