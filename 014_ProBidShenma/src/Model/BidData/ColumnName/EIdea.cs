namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the Idea table; each name is the column name.
    /// </summary>
    public enum EIdea
    {
        IdeaID,
        PlanID,
        GroupID,
        Title,
        Description1,
        Description2,
        MobileVisitUrl,
        VisitUrl,
        MobileShowUrl,
        ShowUrl,
        Pause,
        OnlineStatus,
        CreateTime,
        UpdateTime
    }
}
