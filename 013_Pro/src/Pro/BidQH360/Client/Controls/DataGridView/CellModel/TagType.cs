namespace Pro.BidQH360.Client.Controls.DataGridView.CellModel
{
    /// <summary>
    /// None is the default value and marks a cell with no pending change.
    /// </summary>
    public enum TagType
    {
        None,
        /// <summary>
        /// 添加
        /// </summary>
        Add,
        /// <summary>
        /// 更改
        /// </summary>
        Update,
        /// <summary>
        /// 删除
        /// </summary>
        Delete
    }
}
