/*
 * Holds one filter operator and translates it to and from the SQLite search operator enum,
 * matching the two enums member by member. ConvertToSearchSign reads the FilterSign property and
 * returns the matching search value. ConvertToFilterSign writes that property from a search value,
 * so the two act as inverse mappings over the sixteen shared names. Any value outside those names
 * becomes None in either direction. ToString passes display text off to an extension method on the
 * current sign.
 */
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.Common;
using FilterSign = MelriRio.Filter.FilterSign;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidShenma.Client.BidKeyword.Search
{
    /// <summary>
    /// The FilterSign property is the only state: the search conversion and the text override read
    /// it, and the reverse conversion replaces it.
    /// </summary>
    public class FilterSignModel
    {
        /// <summary>
        /// 过滤符号
        /// </summary>
        public FilterSign FilterSign { get; set; }

        /// <summary>
        /// 转换为检索符号
        /// </summary>
        public Pro.BidSqlite.SearchSign ConvertToSearchSign()
        {
            // Each case maps a member to the same-named member of the search enum, for example
            // FilterSign.Greater gives SearchSign.Greater. A member added to either enum needs a
            // case here and in ConvertToFilterSign, or it falls through to None.
            switch (this.FilterSign)
            {
                case FilterSign.BetweenAnd:
                    return Pro.BidSqlite.SearchSign.BetweenAnd;
                case FilterSign.Contain:
                    return Pro.BidSqlite.SearchSign.Contain;
                case FilterSign.Custom:
                    return Pro.BidSqlite.SearchSign.Custom;
                case FilterSign.Equal:
                    return Pro.BidSqlite.SearchSign.Equal;
                case FilterSign.Greater:
                    return Pro.BidSqlite.SearchSign.Greater;
                case FilterSign.GreaterEqual:
                    return Pro.BidSqlite.SearchSign.GreaterEqual;
                case FilterSign.IsNull:
                    return Pro.BidSqlite.SearchSign.IsNull;
                case FilterSign.Lesser:
                    return Pro.BidSqlite.SearchSign.Lesser;
                case FilterSign.LesserEqual:
                    return Pro.BidSqlite.SearchSign.LesserEqual;
                case FilterSign.Like:
                    return Pro.BidSqlite.SearchSign.Like;
                case FilterSign.NotContain:
                    return Pro.BidSqlite.SearchSign.NotContain;
                case FilterSign.NotExists:
                    return Pro.BidSqlite.SearchSign.NotExists;
                case FilterSign.NotLike:
                    return Pro.BidSqlite.SearchSign.NotLike;
                case FilterSign.NotNull:
                    return Pro.BidSqlite.SearchSign.NotNull;
                case FilterSign.UnEqual:
                    return Pro.BidSqlite.SearchSign.UnEqual;
                // None shares the default branch, so a value with no explicit case, such as an
                // integer cast outside the listed members, yields None rather than throwing.
                case FilterSign.None:
                default:
                    return Pro.BidSqlite.SearchSign.None;
            }
        }

        /// <summary>
        /// 解析为选择过滤符号
        /// </summary>
        public void ConvertToFilterSign(Pro.BidSqlite.SearchSign sign)
        {
            // Writes to the property instead of returning a value, so the caller reads FilterSign
            // afterwards. Passing in the result of ConvertToSearchSign restores the original sign
            // for every listed member.
            switch (sign)
            {
                case Pro.BidSqlite.SearchSign.BetweenAnd:
                    FilterSign = FilterSign.BetweenAnd;
                    break;
                case Pro.BidSqlite.SearchSign.Contain:
                    FilterSign = FilterSign.Contain;
                    break;
                case Pro.BidSqlite.SearchSign.Custom:
                    FilterSign = FilterSign.Custom;
                    break;
                case Pro.BidSqlite.SearchSign.Equal:
                    FilterSign = FilterSign.Equal;
                    break;
                case Pro.BidSqlite.SearchSign.Greater:
                    FilterSign = FilterSign.Greater;
                    break;
                case Pro.BidSqlite.SearchSign.GreaterEqual:
                    FilterSign = FilterSign.GreaterEqual;
                    break;
                case Pro.BidSqlite.SearchSign.IsNull:
                    FilterSign = FilterSign.IsNull;
                    break;
                case Pro.BidSqlite.SearchSign.Lesser:
                    FilterSign = FilterSign.Lesser;
                    break;
                case Pro.BidSqlite.SearchSign.LesserEqual:
                    FilterSign = FilterSign.LesserEqual;
                    break;
                case Pro.BidSqlite.SearchSign.Like:
                    FilterSign = FilterSign.Like;
                    break;
                case Pro.BidSqlite.SearchSign.NotContain:
                    FilterSign = FilterSign.NotContain;
                    break;
                case Pro.BidSqlite.SearchSign.NotExists:
                    FilterSign = FilterSign.NotExists;
                    break;
                case Pro.BidSqlite.SearchSign.NotLike:
                    FilterSign = FilterSign.NotLike;
                    break;
                case Pro.BidSqlite.SearchSign.NotNull:
                    FilterSign = FilterSign.NotNull;
                    break;
                case Pro.BidSqlite.SearchSign.UnEqual:
                    FilterSign = FilterSign.UnEqual;
                    break;
                case Pro.BidSqlite.SearchSign.None:
                // Unlisted search values reset the property to None, so an unknown sign clears any
                // earlier choice rather than keeping it.
                default:
                    FilterSign = FilterSign.None;
                    break;
            }
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        public override string ToString()
        {
            // Display text comes from the GetAttachBinderData extension on the current enum value,
            // so changing FilterSign changes what ToString returns.
            return this.FilterSign.GetAttachBinderData();
        }
    }
}
