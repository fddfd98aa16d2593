namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// Single is the default value; Mixed still allows only one selection.
    /// </summary>
    public enum TreeViewSelectType
    {
        /// <summary>
        /// 单选
        /// </summary>
        Single,

        /// <summary>
        /// 多选
        /// </summary>
        Multi,

        /// <summary>
        /// 账户与计划混合（强制单选）
        /// </summary>
        Mixed
    }
}
