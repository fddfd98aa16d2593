/*
 * Holds a task model alongside a string tag and index data for one grid tree node, with no logic
 * beyond storing and returning values.
 */
using System.Diagnostics;

namespace GridTreeNodes {
    internal class GridTreeNodeItem {
        public Pro.BidShenma.Client.Controls.GridTreeView.TreeViewTaskModle TaskModel;

        /// <summary>
        /// Hiding these backing fields from debugger variable windows leaves Tag and GetIndexData
        /// as the way their values show while debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tagValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Pro.BidShenma.Client.Controls.GridTreeView.TreeViewIndexData indexData;

        public string Tag
        {
            get { return tagValue; }
            set { tagValue = value; }
        }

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
