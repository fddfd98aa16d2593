/*
 * Comparison signs, each carrying a display text through AttachBinderData. The sixteen primary
 * members take implicit values from None at 0 to Custom at 15. Every later name is an alias fixed
 * to one of them, so RP == GreaterEqual is true, both being 8. Enum.Parse of any alias yields the
 * primary value. Enum.GetNames and Enum.GetValues also list the aliases, so a list built from them
 * shows repeats.
 */
using Pro.Common.Attributes;
using Pro.Common;

namespace Pro.BidSqlite
{
    /// <summary>
    /// A switch may hold a case for only one name of each value: case EQ beside case Equal is a
    /// duplicate label and will not compile.
    /// </summary>
    public enum SearchSign
    {
        #region
        /// <summary>
        /// None is 0, so an unset field reads as None, and Default at the end names the same value.
        /// </summary>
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
        [AttachBinderData("某某之间")]
        BetweenAnd,
        [AttachBinderData("不等于")]
        UnEqual,
        [AttachBinderData("为空")]
        IsNull,
        [AttachBinderData("不为空")]
        NotNull,
        [AttachBinderData("不存在")]
        NotExists,
        /// <summary>
        /// Custom is 15, the last implicit value. A new primary sign added right after it keeps
        /// every existing number, while one inserted earlier shifts all those after it.
        /// </summary>
        [AttachBinderData("自定义")]
        Custom,
        #endregion

        // Other names the callers give the same signs (each with its sign's text, since ToString may
        // give any of the names of a value).
        [AttachBinderData("等于")] EQ = Equal,
        [AttachBinderData("等于")] EQUAL = Equal,
        [AttachBinderData("等于")] Eq = Equal,
        [AttachBinderData("等于")] EqualTo = Equal,
        [AttachBinderData("等于")] Equals = Equal,
        [AttachBinderData("等于")] 等于 = Equal,
        [AttachBinderData("不等于")] NoEqual = UnEqual,
        [AttachBinderData("不等于")] NotEqual = UnEqual,
        [AttachBinderData("不等于")] NotEquals = UnEqual,
        [AttachBinderData("大于")] 大于 = Greater,
        [AttachBinderData("小于")] Less = Lesser,
        [AttachBinderData("大于等于")] GreaterOrEqual = GreaterEqual,
        [AttachBinderData("大于等于")] GreaterThanAndEqual = GreaterEqual,
        [AttachBinderData("大于等于")] GreaterThanOrEqual = GreaterEqual,
        [AttachBinderData("大于等于")] GreaterThanOrEqualTo = GreaterEqual,
        [AttachBinderData("大于等于")] MoreOrEqu = GreaterEqual,
        [AttachBinderData("大于等于")] MoreThanEquals = GreaterEqual,
        [AttachBinderData("大于等于")] MoreThanOrEqual = GreaterEqual,
        [AttachBinderData("大于等于")] EqualMore = GreaterEqual,
        [AttachBinderData("大于等于")] RP = GreaterEqual,
        [AttachBinderData("小于等于")] LessThanEqual = LesserEqual,
        [AttachBinderData("小于等于")] LessThanEquals = LesserEqual,
        [AttachBinderData("小于等于")] LessThanOrEqual = LesserEqual,
        [AttachBinderData("小于等于")] LessThanOrEqualTo = LesserEqual,
        [AttachBinderData("小于等于")] LittleOrEqu = LesserEqual,
        [AttachBinderData("小于等于")] 小于等于 = LesserEqual,
        [AttachBinderData("小于等于")] EqualLess = LesserEqual,
        [AttachBinderData("小于等于")] LP = LesserEqual,
        [AttachBinderData("某某之间")] BT = BetweenAnd,
        [AttachBinderData("某某之间")] BetWeen = BetweenAnd,
        /// <summary>
        /// IN and In differ only by case, yet they are separate names, both for Contain, value 2.
        /// </summary>
        [AttachBinderData("包含")] IN = Contain,
        [AttachBinderData("包含")] In = Contain,
        [AttachBinderData("包含")] InValues = Contain,
        [AttachBinderData("包含")] MemberOf = Contain,
        [AttachBinderData("包含")] ContainIn = Contain,
        [AttachBinderData("包含")] ContainList = Contain,
        [AttachBinderData("包含")] Contains = Contain,
        [AttachBinderData("包含")] ContainsIn = Contain,
        [AttachBinderData("包含")] Be = Contain,
        [AttachBinderData("包含")] OrIn = Contain,
        [AttachBinderData("包含")] 包含 = Contain,
        [AttachBinderData("包含")] 包含于 = Contain,
        [AttachBinderData("不包含")] NotIn = NotContain,
        [AttachBinderData("不包含")] OrNotIn = NotContain,
        [AttachBinderData("模糊匹配")] LIKE = Like,
        [AttachBinderData("不存在")] NotExist = NotExists,
        /// <summary>
        /// Default is declared last but still equals None, 0, because alias values are assigned,
        /// not counted on from the member before.
        /// </summary>
        [AttachBinderData("无设置")] Default = None
    }
}
