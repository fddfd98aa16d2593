using Pro.Common;

namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 筛选过滤类别
    /// </summary>
    public enum FilterSign
    {
        /// <summary>
        /// 无设置
        /// </summary>
        [AttachBinderData("无设置")]
        None = 0,

        /// <summary>
        /// 等于
        /// </summary>
        [AttachBinderData("等于")]
        Equal = 1,

        /// <summary>
        /// 属于
        /// </summary>
        [AttachBinderData("属于")]
        Contain = 2,

        /// <summary>
        /// 不属于
        /// </summary>
        [AttachBinderData("不属于")]
        NotContain = 3,

        /// <summary>
        /// 包含
        /// </summary>
        [AttachBinderData("包含")]
        Like = 4,

        /// <summary>
        /// 不包含
        /// </summary>
        [AttachBinderData("不包含")]
        NotLike = 5,

        /// <summary>
        /// 大于
        /// </summary>
        [AttachBinderData("大于")]
        Greater = 6,

        /// <summary>
        /// 小于
        /// </summary>
        [AttachBinderData("小于")]
        Lesser = 7,

        /// <summary>
        /// 大于等于
        /// </summary>
        [AttachBinderData("大于等于")]
        GreaterEqual = 8,

        /// <summary>
        /// 小于等于
        /// </summary>
        [AttachBinderData("小于等于")]
        LesserEqual = 9,

        /// <summary>
        /// 在某至某之间
        /// </summary>
        [AttachBinderData("某某之间")]
        BetweenAnd = 10,

        /// <summary>
        /// 不等于
        /// </summary>
        [AttachBinderData("不等于")]
        UnEqual = 11,

        /// <summary>
        /// 为空
        /// </summary>
        [AttachBinderData("为空")]
        IsNull = 12,

        /// <summary>
        /// 不为空
        /// </summary>
        [AttachBinderData("不为空")]
        NotNull = 13,

        /// <summary>
        /// 不存在
        /// </summary>
        [AttachBinderData("不存在")]
        NotExists = 14,

        /// <summary>
        /// 自定义
        /// </summary>
        [AttachBinderData("自定义")]
        Custom =15
    }
}
