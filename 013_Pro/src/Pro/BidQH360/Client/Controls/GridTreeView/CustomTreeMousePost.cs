namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// Negative values keep these positions apart from any zero-based row index.
    /// </summary>
    public enum CustomTreeMousePost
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
