/*
 * Tree item levels in order, account, plan, group, numbered from zero.
 */
namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 树项类型
    /// </summary>
    public enum TreeViewItemType
    {
        Account = 0,
        Plan = 1,
        Group = 2
    }
}
