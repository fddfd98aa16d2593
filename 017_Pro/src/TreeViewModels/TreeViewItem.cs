/*
 * Holds a tree node's string tag, its index data and a public task model, with plain get and set
 * access and no checks on any value.
 */
using System.Runtime.CompilerServices;

namespace TreeViewModels {
    internal class TreeViewItem {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string tag;
        /// <summary>
        /// Hidden from debugger windows and, unlike tag, exposed by no property, so GetIndexData
        /// and SetIndexData are its only access.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Pro.BidSogou.Client.Controls.GridTreeView.TreeViewIndexData indexData;
        /// <summary>
        /// Public field read and written directly by callers; nothing here sets it, so it starts at
        /// its type's default.
        /// </summary>
        public Pro.BidSogou.Client.Controls.GridTreeView.TreeViewTaskModle TaskModel;
        // Properties
        public string Tag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.tag = value; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.tag; } }

        // Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Pro.BidSogou.Client.Controls.GridTreeView.TreeViewIndexData GetIndexData() {
            return this.indexData;
        }

        /// <summary>
        /// Replaces any earlier index data outright.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetIndexData(Pro.BidSogou.Client.Controls.GridTreeView.TreeViewIndexData value) {
            this.indexData = value;
        }
    }
}
