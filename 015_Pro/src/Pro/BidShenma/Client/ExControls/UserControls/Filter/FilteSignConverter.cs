/*
 * WPF binding converter that turns a FilterSign value into the string from its GetAttachBinderData
 * call; converting back is not supported.
 */
using Pro.BidShenma.Client.ExControls.UserControls;
using Pro.Common;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using FilterSign = MelriRio.Filter.FilterSign;

namespace Pro.BidShenma.Client.ExControls.UserControls.Filter
{
    public class FilteSignConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            // The check compares runtime types exactly, so null and any value whose type is not
            // exactly FilterSign yield the empty string.
            if (value != null && value.GetType() == typeof(FilterSign))
            {
                result = ((FilterSign)value).GetAttachBinderData();
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter; a binding that writes back throws
            // here.
            throw new NotImplementedException();
        }
    }
}
