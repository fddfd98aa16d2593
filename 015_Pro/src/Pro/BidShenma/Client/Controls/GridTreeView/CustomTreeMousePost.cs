namespace Pro.BidShenma.Client.Controls.GridTreeView
{
    /// <summary>
    /// 枚举鼠标在控件点击的位置
    /// </summary>
    public enum CustomTreeMousePost
    {
        /// <summary>
        /// Negative values stand apart from row indices, which start at zero.
        /// </summary>
        Header = -1,//表头位置
        UpLimit = -2,//顶部临界点
        DownLimit = -3//底部临界点
    }
}
