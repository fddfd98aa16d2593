namespace Pro.Bidding.BidEnum
{
    /// <summary>
    /// 显示类型
    /// </summary>
    public enum EDisplayType
    {
        /// <summary>
        /// 无效
        /// </summary>
        None = 0,
        /// <summary>
        /// 设备
        /// </summary>
        Device,
        /// <summary>
        /// 地域
        /// </summary>
        Region,
        /// <summary>
        /// 速度
        /// </summary>
        Speed,
        /// <summary>
        /// 调价方式
        /// </summary>
        BidMode,
        /// <summary>
        /// 优先次数
        /// </summary>
        Priority,
        /// <summary>
        /// 烧词方式
        /// </summary>
        Ways,
        /// <summary>
        /// 目标位置
        /// </summary>
        TargetRank,
        /// <summary>
        /// 最高限价
        /// </summary>
        MaxPrice,
        /// <summary>
        /// 最低限价
        /// </summary>
        MinPrice,
        /// <summary>
        /// 超出最高限价
        /// </summary>
        OverMaxPrice,
        /// <summary>
        /// 降价时遇到最高限价如何处理
        /// </summary>
        MaxBidType,
        /// <summary>
        /// 文件夹规则
        /// </summary>
        FolderRule,
        /// <summary>
        /// 升价遇到最低限价处理方式
        /// </summary>
        MinBidType,
        // Other names the parts use.
        提单中心超词竞价,
        提单中心超词竞价24,
        Top,
        Right,
        Bottom,
        提单中心_搜索结果页第1位_显示指定名次,
        RankTarget,
        KeywordRanking,
        TimeInterval
    }
}
