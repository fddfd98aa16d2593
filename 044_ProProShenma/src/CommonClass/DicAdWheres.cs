using System;
using System.Collections.Generic;
using Pro.Common.Attributes;
using Pro.Model;

namespace Pro.ProShenma.CommonClass
{
    /// <summary>
    /// The comparisons the advanced search offers for each column, by the kind of its value:
    /// text can be matched, numbers and dates compared, fixed values only tested for equality.
    /// </summary>
    public static class DicAdWheres
    {
        private static readonly Lazy<Dictionary<EAdSearchColumns, List<SearchSign>>> value =
            new Lazy<Dictionary<EAdSearchColumns, List<SearchSign>>>(Build);

        public static Dictionary<EAdSearchColumns, List<SearchSign>> Value
        {
            get { return value.Value; }
        }

        private static Dictionary<EAdSearchColumns, List<SearchSign>> Build()
        {
            Dictionary<EAdSearchColumns, List<SearchSign>> result = new Dictionary<EAdSearchColumns, List<SearchSign>>();
            foreach (EAdSearchColumns column in Enum.GetValues(typeof(EAdSearchColumns)))
            {
                AttachSearchColumnDataAttribute data = column.AttachSearchColumnData();
                result[column] = SignsOf(data == null ? SearchColumnValueType.String : data.ValueType);
            }
            return result;
        }

        private static List<SearchSign> SignsOf(SearchColumnValueType type)
        {
            switch (type)
            {
                case SearchColumnValueType.Int:
                case SearchColumnValueType.Float:
                case SearchColumnValueType.Double:
                case SearchColumnValueType.Decimal:
                case SearchColumnValueType.Number:
                case SearchColumnValueType.Figure:
                    return new List<SearchSign> { SearchSign.Equal, SearchSign.UnEqual, SearchSign.Greater, SearchSign.Lesser, SearchSign.GreaterEqual, SearchSign.LesserEqual, SearchSign.BetweenAnd };
                case SearchColumnValueType.Date:
                    return new List<SearchSign> { SearchSign.Equal, SearchSign.Greater, SearchSign.Lesser, SearchSign.BetweenAnd };
                case SearchColumnValueType.Enum:
                case SearchColumnValueType.ComboBoxTag:
                case SearchColumnValueType.Radio:
                    return new List<SearchSign> { SearchSign.Equal, SearchSign.UnEqual };
                case SearchColumnValueType.ContainNoFuzzy:
                    return new List<SearchSign> { SearchSign.Equal, SearchSign.Contain, SearchSign.NotContain };
                default:
                    return new List<SearchSign> { SearchSign.Contain, SearchSign.NotContain, SearchSign.Equal, SearchSign.UnEqual, SearchSign.IsNull, SearchSign.NotNull };
            }
        }
    }
}
