using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Price for keywords not bid on; KPrice applies to PType 1 to 3.
    /// </summary>
    public enum ENotBidKeywordPrice
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 关键词ID
        /// </summary>
        KeyWordID,

        /// <summary>
        /// 设备:0：PC端1：移动端
        /// </summary>
        Device,

        /// <summary>
        /// 出价规则类型:0：出初始价 1：出指定价 2：出离底价差几分 3：根据定时器规则
        /// </summary>
        PType,

        /// <summary>
        /// 出价规则类型1-3的出价
        /// </summary>
        KPrice,

        /// <summary>
        /// 初始出价规则，达到此价格停止出价<4>
        /// </summary>
        KStopPrice,

        /// <summary>
        /// 描述
        /// </summary>
        Descript,

        /// <summary>
        /// 日报数据保存开始时间.{YYYY-MM-DD HH:mm:ss}
        /// </summary>
        CreateTime,

        /// <summary>
        /// 日报数据保存结束时间.{YYYY-MM-DD HH:mm:ss}
        /// </summary>
        UpdateTime

        #endregion
    };
}
