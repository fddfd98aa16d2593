using Jwsem.MainSDK.V2.Common;
using Jwsem.qh360api.Api.Management;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names of the account table; positions are used as indexes, so never remove or reorder
    /// members, only append at the end.
    /// </summary>
    public enum EAccount
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 账户iD
        /// </summary>
        AccountID,

        /// <summary>
        /// 账户名
        /// </summary>
        AccountName,

        /// <summary>
        /// 余额
        /// </summary>
        Balance,

        /// <summary>
        /// 总消费
        /// </summary>
        TotalCost,

        /// <summary>
        /// 总消费
        /// </summary>
        TotalPay,

        /// <summary>
        /// 周预算
        /// </summary>
        WeeklyBudget,

        /// <summary>
        /// 预算
        /// </summary>
        Budget,

        /// <summary>
        /// 排除地域
        /// </summary>
        Regions,

        /// <summary>
        /// 排除IP
        /// </summary>
        ExcludeIps,

        /// <summary>
        /// 域名
        /// </summary>
        domains,

        /// <summary>
        /// 账户主域名
        /// </summary>
        RegDomain,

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
