namespace Pro.BidQH360.Client.Controls.DataGridView
{
    /// <summary>
    /// Values are negative so they never collide with a zero-based row index.
    /// </summary>
    public enum DataGridMousePost
    {
        /// <summary>
        /// 表头
        /// </summary>
        Header = -1,

        /// <summary>
        /// 本身上限
        /// </summary>
        UpLimit = -2,

        /// <summary>
        /// 本身下限
        /// </summary>
        DownLimit = -3,
    }
}
