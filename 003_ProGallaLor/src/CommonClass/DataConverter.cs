/*
 * Value converter for bindings: it shows an element when its bound value is non-null and collapses
 * it when the value is null.
 */
using System;

namespace Pro.GallaLor.CommonClass
{
    public class DataConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameterm, System.Globalization.CultureInfo culture)
        {
            // Collapsed, unlike Hidden, also frees the element's layout space.
            if (value == null)
            {
                return System.Windows.Visibility.Collapsed;
            }
            else { return System.Windows.Visibility.Visible; }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();

        }
    }
}
