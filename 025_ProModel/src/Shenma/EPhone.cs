namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column names of the local Shenma_Phone table, as the filters, sorts and queries name them.
    /// </summary>
    public enum EPhone
    {
        Phoneuuid,
        PhoneID,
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
        RCtr,
        mtitle,
        V3_Phoneuuid,
        V3_Planuuid,
        V3_Groupuuid,
        V3_Tag,
        PhoneUUID,
        V3_LocalState,
        Phone,
        State,
        IsRight,
        PhoneNum,
        电话号码,
        PlanUUID,
        GroupUUID,
        V3_Mobile
    }
}
