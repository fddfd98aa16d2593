namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the Group table; each name is the column name.
    /// </summary>
    public enum EGroup
    {
        GroupID,
        PlanID,
        GroupName,
        Price,
        Pause,
        OnlineStatus,
        IdeaCount,
        KeywordCount,
        PriceRatio,
        Pinyin,
        UpdateTime,
        CreateTime
    }
}
