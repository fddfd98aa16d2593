namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 DBVersion 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EDBVersion
    {
        DatabaseID,
        DataBaseVer,
        ProgramVer,
        UpdateTime
    }
}
