/*
 * Converts a status value into an enabled flag for WPF bindings: "Fail" or "Success" gives false,
 * and any other value, including a non-string, gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pro.BidTORROVIK.Client.BidSystem
{
    /// <summary>
    /// 是否设置可修改
    /// </summary>
    public class ConvertIsEnabled : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value returns UnsetValue, so the binding falls back to its default value.
            if (value == null)
                return System.Windows.DependencyProperty.UnsetValue;

            var state = value as string;
            if (state != "Fail" && state != "Success")
                return true;

            return false;
        }
        /// <summary>
        /// Conversion back is not supported and always returns UnsetValue.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }

    }

   
}
