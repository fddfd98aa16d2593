/*
 * Tree node sort keys; Name, with value 0, is the only one.
 */
namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 树节点排序类型
    /// </summary>
    public enum TreeViewSortType
    {
        Name = 0
    }
}
