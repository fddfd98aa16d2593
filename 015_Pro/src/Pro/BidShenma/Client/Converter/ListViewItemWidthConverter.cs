/*
 * Shrinks a bound width by 10 for list items and adds the 10 back on the return path, so 300
 * becomes 290 and converts back to 300.
 */
using System;
using System.Windows.Data;

namespace Pro.BidShenma.Client.Converter
{
    /// <summary>
    /// 列表宽度转换器
    /// </summary>
    public class ListViewItemWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed double is adjusted, and other values, including null, pass through
            // untouched.
            if (value != null && value.GetType() == typeof(double))
            {
                return (double)value - 10;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value.GetType() == typeof(double))
            {
                return (double)value + 10;
            }
            return value;
        }
    }
}
