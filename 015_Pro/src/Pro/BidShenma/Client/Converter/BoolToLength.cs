/*
 * Maps a bool to a grid length for XAML bindings, usable as a markup extension: true sizes to
 * content, anything else yields zero.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pro.BidShenma.Client.Converter
{
	/// <summary>
	/// 将bool类型转换为GridLength
	/// </summary>
	public class BoolToLength : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is bool && (bool)value)
				return GridLength.Auto;
			// Null, false or a non-bool value all land here, and 0 is returned as a boxed int.
			return 0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value, targetType, parameter, culture);
		}
	}
}
