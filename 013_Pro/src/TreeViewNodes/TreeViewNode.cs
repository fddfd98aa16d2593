/*
 * Stores data for one node of a grid tree view: a task model in a public field, a string tag
 * behind a property and index data behind a get/set method pair, with no logic beyond storing and
 * returning values.
 */
namespace TreeViewNodes
{
    internal class TreeViewNode
    {
        /// <summary>
        /// Public field, so any caller can replace or clear it without a check.
        /// </summary>
        public Pro.BidQH360.Client.Controls.GridTreeView.TreeViewTaskModle TaskModel;
        private string tag;
        /// <summary>
        /// Nothing sets this until SetIndexData is called, so GetIndexData returns null before
        /// that.
        /// </summary>
        private Pro.BidQH360.Client.Controls.GridTreeView.TreeViewIndexData indexData;
        public string Tag
        {
            // NoInlining makes the JIT keep each accessor as a real call.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this.tag;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => this.tag = value;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialNameAttribute]
        public Pro.BidQH360.Client.Controls.GridTreeView.TreeViewIndexData GetIndexData() => this.indexData;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialNameAttribute]
        public void SetIndexData(Pro.BidQH360.Client.Controls.GridTreeView.TreeViewIndexData value) => this.indexData = value;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeViewNode() { }
    }
}
