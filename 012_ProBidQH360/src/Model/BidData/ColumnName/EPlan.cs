namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Plan table columns, appended only.
    /// </summary>
    public enum EPlan
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 计划ID
        /// </summary>
        PlanId,

        /// <summary>
        /// 账户ID
        /// </summary>
        AccountID,

        /// <summary>
        /// 计划名称
        /// </summary>
        PlanName,

        /// <summary>
        /// 预算
        /// </summary>
        Budget,

        /// <summary>
        /// 暂停
        /// </summary>
        Pause,

        /// <summary>
        /// 状态
        /// </summary>
        OnlineStatus,

        /// <summary>
        /// 是否是账户地域
        /// </summary>
        IsAccountRegions,

        /// <summary>
        /// 地域
        /// </summary>
        Regions,

        /// <summary>
        /// DefaultRegion follows Regions.
        /// </summary>
        DefaultRegion,

        /// <summary>
        /// 组数
        /// </summary>
        Groupcount,

        /// <summary>
        /// 创意数
        /// </summary>
        Ideacount,

        /// <summary>
        /// 关键词数
        /// </summary>
        Keywordcount,

        /// <summary>
        /// 出价策略
        /// </summary>
        PriceRatioType,

        /// <summary>
        /// 出价比例值
        /// </summary>
        PriceRatio,

        /// <summary>
        /// 名称缩写
        /// </summary>
        Pinyin,

        /// <summary>
        /// 更新时间
        /// </summary>
        UpdateTime,

        /// <summary>
        /// 创建时间
        /// </summary>
        CreateTime

        #endregion
    }
}
