namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names for one tag inside a tag backup, the same as the tag table plus Backupuuid.
    /// </summary>
    public enum EKTabBackupDetail
    {
     
              /// <summary>
              /// 标签备份UUID
              /// </summary>
              Backupuuid,
        /// <summary>
        /// 标签ID
        /// </summary>
        TabID,
        /// <summary>
        /// 标签名称
        /// </summary>
        TabName,
        /// <summary>
        /// 标签类型-设备
        /// </summary>
        IDType,
       
        /// <summary>
        /// 标记颜色
        /// </summary>
        TabColor
    }
}
