using System;
using System.Collections.Generic;
using System.Globalization;

namespace MelriRio.Filter
{
    /// <summary>
    /// Turns what the user typed into a filter's sign and values (kept apart from the popup so it
    /// runs without a UI).
    /// </summary>
    internal static class FilterValues
    {
        /// <summary>
        /// The text a sign is shown with.
        /// </summary>
        internal static string SignText(FilterSign sign)
        {
            switch (sign)
            {
                case FilterSign.Equal: return "等于";
                case FilterSign.Contain: return "属于";
                case FilterSign.NotContain: return "不属于";
                case FilterSign.Like: return "包含";
                case FilterSign.NotLike: return "不包含";
                case FilterSign.Greater: return "大于";
                case FilterSign.Lesser: return "小于";
                case FilterSign.GreaterEqual: return "大于等于";
                case FilterSign.LesserEqual: return "小于等于";
                case FilterSign.BetweenAnd: return "介于";
                case FilterSign.UnEqual: return "不等于";
                case FilterSign.IsNull: return "为空";
                case FilterSign.NotNull: return "不为空";
                case FilterSign.NotExists: return "不存在";
                case FilterSign.Custom: return "自定义";
                default: return "无设置";
            }
        }

        /// <summary>
        /// The trimmed text as one value; none when it is empty.
        /// </summary>
        internal static List<FilterItem> TextValues(string text)
        {
            List<FilterItem> values = new List<FilterItem>();
            string t = (text ?? string.Empty).Trim();
            if (t.Length > 0)
            {
                values.Add(new FilterItem { Text = t, Value = t });
            }
            return values;
        }

        /// <summary>
        /// A number range rounded to the given decimals, smaller bound first; null when a bound
        /// is missing or not a number.
        /// </summary>
        internal static List<FilterItem> RangeValues(string from, string to, int decimals)
        {
            decimal a, b;
            if (!TryNumber(from, decimals, out a) || !TryNumber(to, decimals, out b))
            {
                return null;
            }
            if (a > b)
            {
                decimal t = a;
                a = b;
                b = t;
            }
            string format = "F" + Math.Max(0, decimals);
            return new List<FilterItem>
            {
                new FilterItem { Text = a.ToString(format, CultureInfo.InvariantCulture), Value = a },
                new FilterItem { Text = b.ToString(format, CultureInfo.InvariantCulture), Value = b }
            };
        }

        /// <summary>
        /// A date range covering both whole days, earlier day first; null when a day is missing.
        /// </summary>
        internal static List<FilterItem> DateValues(DateTime? from, DateTime? to)
        {
            if (from == null || to == null)
            {
                return null;
            }
            DateTime a = from.Value.Date, b = to.Value.Date;
            if (a > b)
            {
                DateTime t = a;
                a = b;
                b = t;
            }
            return new List<FilterItem>
            {
                new FilterItem { Text = a.ToString("yyyy-MM-dd"), Value = a.ToString("yyyy-MM-dd HH:mm:ss") },
                new FilterItem { Text = b.ToString("yyyy-MM-dd"), Value = b.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss") }
            };
        }

        private static bool TryNumber(string text, int decimals, out decimal value)
        {
            if (!decimal.TryParse((text ?? string.Empty).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            value = Math.Round(value, Math.Max(0, Math.Min(28, decimals)), MidpointRounding.AwayFromZero);
            return true;
        }
    }
}
