/*
 * Stores a tree node's string tag and task model together with the index-data object of the
 * right-hand tree view, which is read and written through get/set methods.
 */
using System.Windows;
using System.Windows.Controls;

namespace Tree.Nodes
{
    class TreeNodeModel
    {
        public string Tag { get; set; }
        /// <summary>
        /// Public field that starts as null until a caller assigns it.
        /// </summary>
        public Pro.BidShenma.Client.Controls.GridTreeView.TreeViewTaskModle TaskModel = null;
        /// <summary>
        /// 这是右侧树状视图的对应的数字项对象
        /// </summary>
        private Pro.BidShenma.Client.Controls.GridTreeView.TreeViewIndexData indexData;

        public Pro.BidShenma.Client.Controls.GridTreeView.TreeViewIndexData GetIndexData()
        {
            return indexData;
        }

        public void SetIndexData(Pro.BidShenma.Client.Controls.GridTreeView.TreeViewIndexData value)
        {
            indexData = value;
        }
    }
}
