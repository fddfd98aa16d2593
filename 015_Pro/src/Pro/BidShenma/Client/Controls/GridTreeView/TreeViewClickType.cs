namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 用户交互点击类型
    /// </summary>
    public enum TreeViewClickType
    {
        /// <summary>
        /// Decides whether a click replaces or extends the selection.
        /// </summary>
        Default = 0,//默认，无Ctrl或者CheckBox
        Checkbox = 1,//点击树节点的CheckBox
        Ctrl = 2//Ctrl键多选
    }
}
