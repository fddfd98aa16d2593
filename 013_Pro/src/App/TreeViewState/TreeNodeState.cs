/*
 * Keeps per-node tree view state: a string tag, a public task model, and index data reachable only
 * through a getter and setter.
 */
using Pro.BidQH360.Client.Controls.GridTreeView;

namespace App.TreeViewState
{
    internal class TreeNodeState
    {
        public string Tag { set; get; }
        /// <summary>
        /// Private, so it is read and replaced only through GetIndexData and SetIndexData.
        /// </summary>
        TreeViewIndexData treeViewIndexData;
        public TreeViewTaskModle taskModel;
        public TreeViewIndexData GetIndexData() => treeViewIndexData;
        public void SetIndexData(TreeViewIndexData treeViewIndexData) => this.treeViewIndexData = treeViewIndexData;
    }
}
