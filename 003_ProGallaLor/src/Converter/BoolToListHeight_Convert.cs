/*
 * Turns a bool into a list height. True, null or any non-bool value gives 30. False gives
 * double.NaN, which WPF reads as Auto, so the list sizes itself to its content. ConvertBack throws
 * NotSupportedException.
 */
using System;

namespace Pro.GallaLor.Converter
{
    public class BoolToListHeight_Convert : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double _result = 30;
            if (value != null && value.GetType() == typeof(bool))
            {
                bool _Value = (bool)value;
                if (_Value == true)
                {
                    _result = 30;
                }
                else
                {
                    _result = double.NaN;
                }
            }
            return _result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
