using Pro.Common;

namespace Pro.Model
{
    /// <summary>
    /// How a SqlWhere compares its column with its value. Callers name the same sign in several
    /// ways; each other name carries its sign's text too, as ToString may give any name of a value.
    /// </summary>
    public enum SearchSign
    {
        [AttachBinderData("无设置")] None,
        [AttachBinderData("等于")] Equal,
        [AttachBinderData("包含")] Contain,
        [AttachBinderData("不包含")] NotContain,
        [AttachBinderData("模糊匹配")] Like,
        [AttachBinderData("模糊不匹配")] NotLike,
        [AttachBinderData("大于")] Greater,
        [AttachBinderData("小于")] Lesser,
        [AttachBinderData("大于等于")] GreaterEqual,
        [AttachBinderData("小于等于")] LesserEqual,
        [AttachBinderData("某某之间")] BetweenAnd,
        [AttachBinderData("不等于")] UnEqual,
        [AttachBinderData("为空")] IsNull,
        [AttachBinderData("不为空")] NotNull,
        [AttachBinderData("不存在")] NotExists,
        [AttachBinderData("自定义")] Custom,
        [AttachBinderData("存在")] Exists,

        [AttachBinderData("无设置")] BracketLeft = None,
        [AttachBinderData("无设置")] Wrap = None,
        [AttachBinderData("等于")] EQUAL = Equal,
        [AttachBinderData("等于")] Eq = Equal,
        [AttachBinderData("等于")] E = Equal,
        [AttachBinderData("等于")] equal = Equal,
        [AttachBinderData("等于")] EqualTo = Equal,
        [AttachBinderData("等于")] Equally = Equal,
        [AttachBinderData("等于")] Equals = Equal,
        [AttachBinderData("等于")] EqualValue = Equal,
        [AttachBinderData("等于")] IsEqual = Equal,
        [AttachBinderData("等于")] IsEqualT = Equal,
        [AttachBinderData("等于")] Same = Equal,
        [AttachBinderData("等于")] 等于 = Equal,
        [AttachBinderData("等于")] a = Equal,
        [AttachBinderData("不等于")] NotEqual = UnEqual,
        [AttachBinderData("不等于")] t = UnEqual,
        // The one use (033's keyword grid, "必须为真实关键词": keywordId against "0") keeps real keywords only.
        [AttachBinderData("不等于")] EqualNum = UnEqual,
        [AttachBinderData("包含")] IN = Contain,
        [AttachBinderData("包含")] In = Contain,
        [AttachBinderData("包含")] IsIn = Contain,
        [AttachBinderData("包含")] EqualIn = Contain,
        [AttachBinderData("包含")] Category = Contain,
        [AttachBinderData("不包含")] NotIN = NotContain,
        [AttachBinderData("不包含")] NotIn = NotContain,
        [AttachBinderData("不包含")] Not_In = NotContain,
        [AttachBinderData("不包含")] NoCategory = NotContain,
        [AttachBinderData("模糊匹配")] LIKE = Like,
        [AttachBinderData("模糊匹配")] Likely = Like,
        [AttachBinderData("模糊匹配")] c = Like,
        [AttachBinderData("模糊不匹配")] i = NotLike,
        [AttachBinderData("大于")] GreaterThan = Greater,
        [AttachBinderData("大于")] Bigger = Greater,
        [AttachBinderData("大于")] g = Greater,
        [AttachBinderData("小于")] LessThan = Lesser,
        [AttachBinderData("小于")] Less = Lesser,
        [AttachBinderData("小于")] Smaller = Lesser,
        [AttachBinderData("小于")] l = Lesser,
        [AttachBinderData("大于等于")] GreaterOrEqual = GreaterEqual,
        [AttachBinderData("大于等于")] e = GreaterEqual,
        [AttachBinderData("小于等于")] LessOrEqual = LesserEqual,
        [AttachBinderData("小于等于")] n = LesserEqual,
        [AttachBinderData("某某之间")] Between = BetweenAnd,
        [AttachBinderData("某某之间")] BT = BetweenAnd,
        [AttachBinderData("某某之间")] Range = BetweenAnd,
        [AttachBinderData("某某之间")] IncludeRange = BetweenAnd,
        [AttachBinderData("某某之间")] TimeBetween = BetweenAnd,
        [AttachBinderData("某某之间")] Vvar_between = BetweenAnd,
        [AttachBinderData("某某之间")] RgLocScope = BetweenAnd,
        [AttachBinderData("某某之间")] CHuangYiScopeIn = BetweenAnd,
        [AttachBinderData("某某之间")] 范围 = BetweenAnd,
        [AttachBinderData("自定义")] Tag = Custom,
        [AttachBinderData("自定义")] Extend = Custom,
        [AttachBinderData("自定义")] Using = Custom
    }

    /// <summary>
    /// How a SqlWhere joins the condition before it; the names that give no join mean And.
    /// </summary>
    public enum ConnectionSign
    {
        OR, And,
        Or = OR, AND = And, and = And, 并且 = And, None = And, Null = And
    }

    /// <summary>
    /// Sort direction of a SqlSort.
    /// </summary>
    public enum Order
    {
        Asc, Desc,
        ASC = Asc, asc = Asc, Ascending = Asc, Upper = Asc,
        DESC = Desc, desc = Desc, Descending = Desc
    }

    /// <summary>
    /// Which lock a connection holds.
    /// </summary>
    public enum AcquireType
    {
        None, Read, Write
    }
}
