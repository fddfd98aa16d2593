using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Pro.BidShenma.Client.Converter
{
    /// <summary>
    /// 快捷筛选行的高度与展开按钮之间的转换：展开（true）时为展开的高度，收起时为 0；收起前的高度记在 pre 中。
    /// </summary>
    public class QuickSearchGridHeightToBoolConverter : IValueConverter
    {
        public GridLength pre = new GridLength(200);
        public GridLength open = new GridLength(200);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? open : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is GridLength g && g.Value > 0)
            {
                pre = g;
                return true;
            }
            return false;
        }
    }
}
