namespace Pro.BidQH360.Client.Controls.DataGridView
{
    /// <summary>
    /// Single is the default value, so single-row selection applies unless set.
    /// </summary>
    public enum DataGridSelectionType
    {
        /// <summary>
        /// 单行选择
        /// </summary>
        Single,

        /// <summary>
        /// 多行选择
        /// </summary>
        Multiple
    }
}
