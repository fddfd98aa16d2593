namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names for the rule backup header table; each backup is keyed by its UUID.
    /// </summary>
    public enum EKRulesBackup
    {
        /// <summary>
        /// 备份UUID
        /// </summary>
        Backupuuid,
        /// <summary>
        /// 备份名称
        /// </summary>
        BackupName,
        /// <summary>
        /// 描述
        /// </summary>
        Descript,
        /// <summary>
        /// 备份名称拼音
        /// </summary>
        pinyin,

        /// <summary>
        /// 备份状态
        /// </summary>
        BackupStatus,

        /// <summary>
        /// 创建时间
        /// </summary>
        CreateTime,
        /// <summary>
        /// 更新时间
        /// </summary>
        UpdateTime
    }
}
