/*
 * Holds one filter operator picked in the filter controls and maps it one-to-one to and from the
 * SearchSign operator, pairing each member with the member of the same name on the other side.
 * ConvertToSearchSign reads the FilterSign property, and ConvertToFilterSign overwrites it. A
 * model can therefore be filled from a SearchSign and converted back to the same SearchSign for
 * every member listed in both switches. ToString presents the current sign through
 * GetAttachBinderData.
 */
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidSqlite;
using Pro.Common;
using System.Windows;
using System.Windows.Controls;
using FilterSign = Pro.BidQH360.Client.ExControls.UserControls.Filter.FilterSign;


namespace Pro.BidQH360.Client.BidKeyword.Search
{
    public class FilterSignModel
    {

        public FilterSign FilterSign { get; set; }
        

        public SearchSign ConvertToSearchSign() { 
            // The property and its type share the name FilterSign, and C# then resolves
            // FilterSign.None and similar expressions in the case labels to the enum's members
            // rather than to members of the property's value.
            switch (FilterSign)
            {
                case FilterSign.None:
                    return SearchSign.None;
                case FilterSign.Equal:
                    return SearchSign.Equal;

                case FilterSign.Contain:
                    return SearchSign.Contain;
                case FilterSign.NotContain:
                    return SearchSign.NotContain;
                case FilterSign.Like:
                    return SearchSign.Like;
                case FilterSign.NotLike:
                    return SearchSign.NotLike;

                case FilterSign.Greater:
                    return SearchSign.Greater;
                case FilterSign.Lesser:
                    return SearchSign.Lesser;
                case FilterSign.GreaterEqual:
                    return SearchSign.GreaterEqual;
                case FilterSign.LesserEqual:
                    return SearchSign.LesserEqual;

                case FilterSign.BetweenAnd:
                    return SearchSign.BetweenAnd;
                case FilterSign.UnEqual:
                    return SearchSign.UnEqual;
                case FilterSign.NotNull:
                    return SearchSign.NotNull;
                case FilterSign.IsNull:
                    return SearchSign.IsNull;
                case FilterSign.NotExists:
                    return SearchSign.NotExists;
                case FilterSign.Custom:
                    return SearchSign.Custom;
            }

            // Reached only when the value matches no case above, such as an integer cast to
            // FilterSign that names no member, and such values become SearchSign.None.
            return SearchSign.None;
        }
        /// <summary>
        /// The result goes into the FilterSign property instead of being returned, so the previous
        /// sign is always replaced, even when the input is unrecognised.
        /// </summary>
        public void ConvertToFilterSign(SearchSign sign)
        {
            switch (sign)
            {
                // Grouping None with default means any SearchSign without its own case, such as a
                // member added later or an undefined cast value, resets the property to
                // FilterSign.None.
                case SearchSign.None:
                default:
                    this.FilterSign = FilterSign.None;
                    break;
                case SearchSign.Equal:
                    this.FilterSign = FilterSign.Equal;
                    break;

                case SearchSign.Contain:
                    this.FilterSign = FilterSign.Contain;
                    break;
                case SearchSign.NotContain:
                    this.FilterSign = FilterSign.NotContain;
                    break;
                case SearchSign.Like:
                    this.FilterSign = FilterSign.Like;
                    break;
                case SearchSign.NotLike:
                    this.FilterSign = FilterSign.NotLike;
                    break;

                case SearchSign.Greater:
                    this.FilterSign = FilterSign.Greater;
                    break;
                case SearchSign.Lesser:
                    this.FilterSign = FilterSign.Lesser;
                    break;
                case SearchSign.GreaterEqual:
                    this.FilterSign = FilterSign.GreaterEqual;
                    break;
                case SearchSign.LesserEqual:
                    this.FilterSign = FilterSign.LesserEqual;
                    break;

                case SearchSign.BetweenAnd:
                    this.FilterSign = FilterSign.BetweenAnd;
                    break;
                case SearchSign.UnEqual:
                    this.FilterSign = FilterSign.UnEqual;
                    break;
                case SearchSign.NotNull:
                    this.FilterSign = FilterSign.NotNull;
                    break;
                case SearchSign.IsNull:
                    this.FilterSign = FilterSign.IsNull;
                    break;
                case SearchSign.NotExists:
                    this.FilterSign = FilterSign.NotExists;
                    break;
                case SearchSign.Custom:
                    this.FilterSign = FilterSign.Custom;
                    break;
            }

        }
        /// <summary>
        /// Returns the text produced by GetAttachBinderData for the current sign, not the enum
        /// member name.
        /// </summary>
        public override string ToString()
        {
            return FilterSign.GetAttachBinderData();
        }
    }
}
