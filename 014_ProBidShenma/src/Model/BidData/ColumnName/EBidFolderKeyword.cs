namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the BidFolderKeyword table; each name is the column name.
    /// </summary>
    public enum EBidFolderKeyword
    {
        Folderuuid,
        KeywordID
    }
}
