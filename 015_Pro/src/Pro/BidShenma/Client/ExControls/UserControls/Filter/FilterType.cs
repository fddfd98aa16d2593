namespace Pro.BidShenma.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 筛选项类型
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Zero makes None the default value.
        /// </summary>
        None = 0,

        /// <summary>
        /// 项筛选
        /// </summary>
        FilterLabel = 1,

        /// <summary>
        /// 文本筛选
        /// </summary>
        FilterText = 2,
    }
}
