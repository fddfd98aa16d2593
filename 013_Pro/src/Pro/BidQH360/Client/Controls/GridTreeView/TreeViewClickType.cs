namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// 触发点击事件源标识
    /// </summary>
    public enum TreeViewClickType
    {
        /// <summary>
        /// 鼠标左键单击，触发选择所有
        /// </summary>
        Default,

        /// <summary>
        /// checkbox，触发选择符合条件的项
        /// </summary>
        Checkbox,

        /// <summary>
        /// Ctr键
        /// </summary>
        Ctrl
    }
}
