namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column names of the local Shenma_Account table, as the filters, sorts and queries name them.
    /// </summary>
    public enum EAccount
    {
        Accountuuid,
        AccountID,
        AccountName,
        Tag,
        AccId,
        TagBackup,
        LocalState,
        CreateTime,
        UpdateTime,
        Budget,
        BudgetTag,
        ExcludeIps,
        ExcludeIpsBackup,
        ExcludeIpsTag,
        IsDynamicCreativeTag,
        RegDomain,
        Regions,
        RegionsBackup,
        RegionsTag,
        domains,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,
        Pause,
        OnlineStatus
    }
}
