using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// One row per keyword in a price backup, joined to its header by Backupuuid.
    /// </summary>
    public enum EKPriceBackupDetail
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //关键词ID
        KeywordID,

        //账户ID
        AccountID,

        //计划ID
        PlanID,

        //组ID
        GroupID,

        //关键词
        Keyword,

        //PC初始出价
        PCPrice,
        
        //移动初始出价
        MBPrice,
        
        //出价策略（独立出价UseSelfPrice,比例出价UseRatioPrice）
        PriceRatioType,

        //出价比例值
        PriceRatio,

        //账户名称
        AccountName,

        //计划名称
        PlanName,

        //组名称
        GroupName,

        //名称缩写
        Pinyin,
        
        //备份时间
        CreateTime,

        //更新时间
        UpdateTime


        #endregion
    }
}
