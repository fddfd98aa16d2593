namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Table and column names of the keyword tag-rule backup rows (tabRuleBackupDetail), as DKTabBackup writes them.
    /// </summary>
    public static class TabRuleBackupDetail
    {
        public const string Table = "tabRuleBackupDetail";
        public const string Backupuuid = "Backupuuid";
        public const string KeywordID = "KeywordID";
        public const string Keyword = "Keyword";
        public const string Tabs = "Tabs";
    }

    /// <summary>
    /// The same rows under the other name DKTabBackup uses for them.
    /// </summary>
    public static class TabBackupDetail
    {
        public const string Table = TabRuleBackupDetail.Table;
        public const string Backupuuid = TabRuleBackupDetail.Backupuuid;
        public const string KeywordID = TabRuleBackupDetail.KeywordID;
        public const string Keyword = TabRuleBackupDetail.Keyword;
        public const string Tabs = TabRuleBackupDetail.Tabs;
    }

    /// <summary>
    /// Table and column names of the backed-up tags (TabBackupDetail).
    /// </summary>
    public static class TabBackupDetailBase
    {
        public const string Table = "TabBackupDetail";
        public const string Backupuuid = "Backupuuid";
        public const string TabID = "TabID";
        public const string TabName = "TabName";
        public const string TabColor = "TabColor";
        public const string IDType = "IDType";
    }

    /// <summary>
    /// Table and column names of the backed-up tag relations (TabRelationBackupDetail).
    /// </summary>
    public static class TabRelationBackupDetailBase
    {
        public const string Table = "TabRelationBackupDetail";
        public const string Backupuuid = "Backupuuid";
        public const string TabRelationID = "TabRelationID";
        public const string TabID = "TabID";
    }

    /// <summary>
    /// The live tables a tag backup copies from.
    /// </summary>
    public static class TbTabs
    {
        public const string Table = "TabInfo";
    }

    public static class TbTabRelation
    {
        public const string Table = "tbTabRelation";
    }

    /// <summary>
    /// The keywords' rules with their keyword text (the KeywordRuleTabs view of BidKeywordRules and BidKeyword).
    /// </summary>
    public static class TbBidKeywordRule
    {
        public const string Table = "KeywordRuleTabs";
    }

    /// <summary>
    /// The bid keyword table, as the tag-rule backup joins it.
    /// </summary>
    public static class TbKeyword
    {
        public const string TableName = "BidKeyword";
    }
}
