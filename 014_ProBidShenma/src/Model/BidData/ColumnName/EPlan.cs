namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the Plan table; each name is the column name.
    /// </summary>
    public enum EPlan
    {
        PlanId,
        AccountID,
        PlanName,
        Budget,
        Pause,
        OnlineStatus,
        IsAccountRegions,
        Regions,
        DefaultRegion,
        Groupcount,
        Ideacount,
        Keywordcount,
        PriceRatio,
        Pinyin,
        UpdateTime,
        CreateTime
    }
}
