namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// None is the default value and shows neither label nor text.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 显示标签
        /// </summary>
        FilterLabel,

        /// <summary>
        /// 显示文本
        /// </summary>
        FilterText
    }
}
