namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the BidFolder table; each name is the column name.
    /// </summary>
    public enum EBidFolder
    {
        Folderuuid,
        FolderType,
        Serverid,
        Name,
        Pause,
        BiddingRules,
        Pinyin,
        CreateTime,
        UpdateTime
    }
}
