namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// Members follow account, plan, group order; Account is the default value.
    /// </summary>
    public enum TreeViewItemType
    {
        /// <summary>
        /// 账户
        /// </summary>
        Account,

        /// <summary>
        /// 计划
        /// </summary>
        Plan,

        /// <summary>
        /// 组
        /// </summary>
        Group
    }
}
