/*
 * Turns a bool into the text of an expand/collapse toggle: false gives "收起", while true, null or
 * any non-bool value gives "更多...". It is one-way only, and ConvertBack throws
 * NotSupportedException.
 */
using System;

namespace Pro.GallaLor.Converter
{
    public class BoolToContentConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string _Result = "更多...";
            if (value != null && value.GetType() == typeof(bool))
            {
                bool _Value = (bool)value;
                if (_Value == true)
                {
                    _Result = "更多...";
                }
                else
                {
                    _Result = "收起";
                }
            }
            return _Result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
