namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns of the Account table; each name is the column name.
    /// </summary>
    public enum EAccount
    {
        AccountID,
        AccountName,
        Balance,
        Budget,
        Regions,
        ExcludeIps,
        domains,
        UpdateTime,
        CreateTime,
        AccountId = AccountID
    }
}
