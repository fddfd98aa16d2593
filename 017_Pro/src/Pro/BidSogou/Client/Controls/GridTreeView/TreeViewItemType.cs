namespace Pro.BidSogou.Client.Controls.GridTreeView
{
    /// <summary>
    /// 树项类型（计划/推广组树的一行）
    /// </summary>
    public enum TreeViewItemType
    {
        Account = 0,
        Plan = 1,
        Group = 2
    }
}
