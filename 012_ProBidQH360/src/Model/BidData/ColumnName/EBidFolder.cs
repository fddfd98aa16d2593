using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Folder table columns; the region note forbids removing members because positions map to
    /// columns.
    /// </summary>
    public enum EBidFolder
    {
        #region 注意:请不要减少以下枚举项
        /// <summary>
        /// folder id
        /// </summary>
        Folderuuid,
        
        /// <summary>
        /// 类型（enum 类型（默认0,分组1））
        /// </summary>
        FolderType,
        
        /// <summary>
        /// serverid Server关键字的Id
        /// </summary>
        Serverid,

        /// <summary>
        /// folder名称
        /// </summary>
        Name,

        /// <summary>
        /// 是否关闭(0表示关闭)
        /// </summary>
        Pause,

        /// <summary>
        /// 调价规则
        /// </summary>
        BiddingRules,

        /// <summary>
        /// 拼音索引
        /// </summary>
        Pinyin,

        /// <summary>
        /// 创建时间|YYYY-MM-DD HH:mm:ss
        /// </summary>
        CreateTime,

        /// <summary>
        /// 更新时间|YYYY-MM-DD HH:mm:ss
        /// </summary>
        UpdateTime

        #endregion
    };
}
