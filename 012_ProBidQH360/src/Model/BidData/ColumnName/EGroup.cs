namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Group table columns in stored order; append only.
    /// </summary>
    public enum EGroup
    {
        #region 注意:请不要减少以下枚举项
        
        /// <summary>
        /// 组ID
        /// </summary>
        GroupID,

        /// <summary>
        /// 计划ID
        /// </summary>
        PlanID,

        /// <summary>
        /// 组名称
        /// </summary>
        GroupName,

        /// <summary>
        /// 初始出价
        /// </summary>
        Price,

        /// <summary>
        /// 暂停
        /// </summary>
        Pause,

        /// <summary>
        /// 状态
        /// </summary>
        OnlineStatus,

        /// <summary>
        /// 创意数
        /// </summary>
        IdeaCount,

        /// <summary>
        /// 关键词数
        /// </summary>
        KeywordCount,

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
