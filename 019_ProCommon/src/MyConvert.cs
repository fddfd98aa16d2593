using System.Globalization;

namespace Pro.Common
{
    /// <summary>
    /// Lenient conversions of database and file values: null, DBNull, blank or unreadable values give the default
    /// instead of throwing. Text is read with the invariant culture.
    /// </summary>
    public static class MyConvert
    {
        /// <summary>
        /// The closing messages of a background task (TaskCommand.Complate).
        /// </summary>
        public static class Status
        {
            public const string Complate = "处理完成。";
        }

        public static long ToLong(object value, long defaultValue = 0)
        {
            switch (value)
            {
                case long l:
                    return l;
                case IConvertible when value is not string && value is not DBNull:
                    try
                    {
                        return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
                    {
                        return defaultValue;
                    }
            }

            var text = Text(value);
            if (long.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }

            // "12.0" or "1e3" still read as whole numbers.
            return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)
                   && number >= long.MinValue && number <= long.MaxValue
                ? (long)number
                : defaultValue;
        }

        /// <summary>
        /// The text as a whole number (an account id); 0 when it is blank or unreadable.
        /// </summary>
        public static long ToInt64(this string value)
        {
            return ToLong(value);
        }

        public static int ToInt(object value, int defaultValue = 0)
        {
            var result = ToLong(value, defaultValue);
            return result >= int.MinValue && result <= int.MaxValue ? (int)result : defaultValue;
        }

        public static short ToShort(object value, short defaultValue = 0)
        {
            var result = ToLong(value, defaultValue);
            return result >= short.MinValue && result <= short.MaxValue ? (short)result : defaultValue;
        }

        public static double ToDouble(object value, double defaultValue = 0)
        {
            switch (value)
            {
                case double d:
                    return d;
                case IConvertible when value is not string && value is not DBNull:
                    try
                    {
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
                    {
                        return defaultValue;
                    }
            }

            return double.TryParse(Text(value), NumberStyles.Any, CultureInfo.InvariantCulture, out var result)
                ? result
                : defaultValue;
        }

        /// <summary>
        /// "true"/"false" in any case, or a number (true when not 0).
        /// </summary>
        public static bool ToBool(object value, bool defaultValue = false)
        {
            if (value is bool b)
            {
                return b;
            }

            var text = Text(value);
            if (bool.TryParse(text, out var result))
            {
                return result;
            }

            return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)
                ? number != 0
                : defaultValue;
        }

        /// <summary>
        /// Reads the text with the given format, or with any format the current culture knows when format is empty;
        /// unreadable text gives DateTime.MinValue.
        /// </summary>
        /// <summary>
        /// The value as a date (any format DateTime understands); DateTime.MinValue when it is none.
        /// </summary>
        public static DateTime ToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            DateTime result;
            return value != null && DateTime.TryParse(Convert.ToString(value), out result) ? result : DateTime.MinValue;
        }

        public static DateTime ToDateTime(object value, string format)
        {
            if (value is DateTime dateTime)
            {
                return dateTime;
            }

            var text = Text(value);
            DateTime result;
            var parsed = string.IsNullOrEmpty(format)
                ? DateTime.TryParse(text, out result)
                : DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return parsed ? result : DateTime.MinValue;
        }

        /// <summary>
        /// The value's text; null gives an empty string.
        /// </summary>
        public static string ToString(object value)
        {
            return value?.ToString() ?? string.Empty;
        }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString().Trim();
        }
    }
}
