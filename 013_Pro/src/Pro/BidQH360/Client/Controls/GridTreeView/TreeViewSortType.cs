/*
 * Sort keys for the grid tree view, where Name is the only member.
 */
namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    public enum TreeViewSortType
    {
        Name
    }
}
