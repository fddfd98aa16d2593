namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Columns the backup queries filter and read by name across tables.
    /// </summary>
    public enum ECommon
    {
        /// <summary>
        /// The row id a grid index is built on.
        /// </summary>
        uuid,
    }

    /// <summary>
    /// Columns of the tag tables.
    /// </summary>
    public enum EKTab
    {
        TabID,
    }

    /// <summary>
    /// Columns of the bidding tables.
    /// </summary>
    public enum EKBidding
    {
        IsDelete,
    }
}
