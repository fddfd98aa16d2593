/*
 * Converts hex colour text to WPF colours and maps integer flags to brushes held on
 * ScheduleSelector for data binding. ToColorRGB parses a hex string into its four colour bytes.
 * The two converters turn a bound value of 1 into one brush and anything else into another, and
 * ConvertBack maps a brush back to 1 or 0 by comparing its ToString text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Pro.BidQH360.Client.ExControls.UserControls
{
    public static class StringExtensions
    {
        public static Color ToColorRGB(this string value)
        {
            // Replace removes every '#', not just the leading one.
            if (value.StartsWith("#"))
                value = value.Replace("#", string.Empty);

            // The hex text is read as alpha, red, green, blue from the high byte down. For
            // "FF00FF00" the int is negative, but masking each shifted byte with 255 still gives
            // A=255, G=255. Six digits such as "00FF00" leave A=0, which is fully transparent.
            int color = int.Parse(value, System.Globalization.NumberStyles.HexNumber);
            return new Color
            {
                A = System.Convert.ToByte((color >> 24) & 255),
                R = System.Convert.ToByte((color >> 16) & 255),
                G = System.Convert.ToByte((color >> 8) & 255),
                B = System.Convert.ToByte((color >> 0) & 255)
            };
        }
    }

    public class GridConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int isEnableBrush = 0;
            // A failed parse leaves 0, so "True", "2" or "abc" all select the disabled brush.
            int.TryParse(value.ToString(), out isEnableBrush);

            if (isEnableBrush == 1)
            {
                return ScheduleSelector.EnableBrush;
            }
            else
            {
                return ScheduleSelector.DisableBrush;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = (Brush)value;

            // Brushes are compared by their ToString text rather than by reference, so a different
            // brush instance with the same text still maps back to 1.
            if(brush.ToString().Equals(ScheduleSelector.EnableBrush.ToString()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    public class GridFConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int isEnableBrush = 0;
            int.TryParse(value.ToString(), out isEnableBrush);

            if (isEnableBrush == 1)
            {
                return ScheduleSelector.EnableForegroundBrush;
            }
            else
            {
                return ScheduleSelector.ForegroundBrush;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = (Brush)value;

            if (brush.ToString().Equals(ScheduleSelector.ForegroundBrush.ToString()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

}
