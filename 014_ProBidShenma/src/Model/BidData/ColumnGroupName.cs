namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// Column names as SQL over a table's rows names them, one class a table.
    /// </summary>
    public static class ColumnGroupName
    {
        /// <summary>
        /// The rule backup's columns (table RulesBackup).
        /// </summary>
        public static class EKRulesBackup
        {
            public const string Backupuuid = "Backupuuid";
            public const string UpdateTime = "UpdateTime";
            public const string CreateTime = "CreateTime";
        }
    }
}
