namespace Pro.BidQH360.Client.Controls.DataGridView
{
    /// <summary>
    /// None is the default value, so a fresh state reads as the blank area between cells.
    /// </summary>
    public enum DataGridMouseStatu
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

        /// <summary>
        /// Shift按下
        /// </summary>
        ShiftDown,

        /// <summary>
        /// Shift弹起
        /// </summary>
        ShiftUp,

        /// <summary>
        /// Ctr按下
        /// </summary>
        CtrDown,

        /// <summary>
        /// Ctr弹起
        /// </summary>
        CtrUp,
    }
}
