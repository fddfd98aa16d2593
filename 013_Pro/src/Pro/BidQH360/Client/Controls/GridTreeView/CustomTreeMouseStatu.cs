namespace Pro.BidQH360.Client.Controls.GridTreeView
{
    /// <summary>
    /// Holds only left-button states; None is the default value.
    /// </summary>
    public enum CustomTreeMouseStatu
    {
        /// <summary>
        /// 表格间空白区域
        /// </summary>
        None,

        /// <summary>
        /// 左键按下
        /// </summary>
        Down,

        /// <summary>
        /// 左键弹起
        /// </summary>
        Up,
    }
}
