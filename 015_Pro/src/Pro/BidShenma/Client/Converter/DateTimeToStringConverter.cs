/*
 * Formats DateTime values as year-month-day plus hours and minutes for display, and parses edited
 * text back into a DateTime.
 */
using System;
using System.Windows.Data;

namespace Pro.BidShenma.Client.Converter
{
    /// <summary>
    /// 日期转换器
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type must match exactly, and any other value passes through unchanged.
            if (value != null && value.GetType() == typeof(DateTime))
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm");
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() == typeof(string))
            {
                var item = (string)value;
                if (!string.IsNullOrEmpty(item))
                {
                    // Parse uses the current culture and throws on malformed text, while empty
                    // text, null or a non-string falls back to the current time.
                    return DateTime.Parse(item);
                }
                return DateTime.Now;
            }
            return DateTime.Now;
        }
    }
}
