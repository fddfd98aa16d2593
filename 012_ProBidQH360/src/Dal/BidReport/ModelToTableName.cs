namespace Pro.BidQH360.Dal.BidReport
{
    /// <summary>
    /// Table names of the report models.
    /// </summary>
    public static class ModelToTableName
    {
        /// <summary>
        /// 关键词按天落地页统计
        /// </summary>
        public const string 关键词_按天_落地页统计 = "KeywordDayLandingPageReport";
    }
}
