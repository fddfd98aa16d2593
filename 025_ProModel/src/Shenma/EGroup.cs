namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column names of the local Shenma_Group table, as the filters, sorts and queries name them.
    /// </summary>
    public enum EGroup
    {
        Groupuuid,
        GroupID,
        Planuuid,
        PlanID,
        LocalState,
        Tag,
        TagBackup,
        RepeatTag,
        Pause,
        PauseBackup,
        PauseTag,
        OnlineStatus,
        CreateTime,
        UpdateTime,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr
    }
}
