using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// Comparison operators for building where clauses; each attribute holds the label shown for
    /// binding.
    /// </summary>
    public enum SearchSign
    {
        #region
        [AttachBinderData("无设置")]
        None,
        [AttachBinderData("等于")]
        Equal,
        [AttachBinderData("包含")]
        Contain,
        [AttachBinderData("不包含")]
        NotContain,
        [AttachBinderData("模糊匹配")]
        Like,
        [AttachBinderData("模糊不匹配")]
        NotLike,
        [AttachBinderData("大于")]
        Greater,
        [AttachBinderData("小于")]
        Lesser,
        [AttachBinderData("大于等于")]
        GreaterEqual,
        [AttachBinderData("小于等于")]
        LesserEqual,
        /// <summary>
        /// Needs two values, unlike the other comparisons.
        /// </summary>
        [AttachBinderData("某某之间")]
        BetweenAnd,
        [AttachBinderData("不等于")]
        UnEqual,
        /// <summary>
        /// IsNull, NotNull and NotExists need no value.
        /// </summary>
        [AttachBinderData("为空")]
        IsNull,
        [AttachBinderData("不为空")]
        NotNull,
        [AttachBinderData("不存在")]
        NotExists,
        /// <summary>
        /// Lets the caller supply the condition text directly.
        /// </summary>
        [AttachBinderData("自定义")]
        Custom
        #endregion
    }
}
