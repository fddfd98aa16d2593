namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column names of the local Shenma_Sublink table, as the filters, sorts and queries name them.
    /// </summary>
    public enum ESublink
    {
        Sublinkuuid,
        SublinkID,
        Planuuid,
        PlanID,
        Groupuuid,
        GroupID,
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
