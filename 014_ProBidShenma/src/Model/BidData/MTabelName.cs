namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// Tables of the bid database that SQL text names through GetString().
    /// </summary>
    public enum MTabelName
    {
        /// <summary>
        /// 关键词表
        /// </summary>
        EBKeyword,
        /// <summary>
        /// 关键词规则表
        /// </summary>
        EBKeywordRules
    }

    public static class MTabelNameExtension
    {
        /// <summary>
        /// The table's name in the database.
        /// </summary>
        public static string GetString(this MTabelName table)
        {
            switch (table)
            {
                case MTabelName.EBKeyword:
                    return "BidKeyword";
                default:
                    return "BidKeywordRules";
            }
        }
    }
}
