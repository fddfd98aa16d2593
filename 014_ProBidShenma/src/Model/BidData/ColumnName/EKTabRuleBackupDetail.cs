namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names for the tags of one keyword stored in a tag backup.
    /// </summary>
    public enum EKTabRuleBackupDetail
    {
        /// <summary>
        /// 备份UUID
        /// </summary>
        Backupuuid,
        /// <summary>
        /// 关键词ID
        /// </summary>
        KeywordID,
        /// <summary>
        /// 关键词
        /// </summary>
        Keyword,
        /// <summary>
        /// 标记
        /// </summary>
        Tabs
    }
}
