/*
 * Plain holders for tree-loading work: a tag with index data and a public task field, plus
 * tag-only and item-collection holders for a custom tree.
 */
namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// 加载树初始化需要任务参数
    /// </summary>
    class TreeLoadingModel
    {
        public string Tag { get; set; }

        public TreeViewIndexData IndexData { get; set; }

        public TreeViewTaskModle Task;
    }

    class CustomTreeTaskModle
    {
        public string Tag { get; set; }
    }

    class CustomTreeInvokeModle
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; set; }
    }
}
