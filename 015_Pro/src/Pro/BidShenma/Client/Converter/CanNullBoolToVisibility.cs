/*
 * Maps a nullable bool to Visibility for XAML bindings, usable as a markup extension: only true
 * shows the element, while false and null both collapse it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pro.BidShenma.Client.Converter
{
	/// <summary>
	/// 将可以为null的bool类型转换为Visibility
	/// </summary>
	public class CanNullBoolToVisibility : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The cast accepts null or a boxed bool, and any other type throws here.
			bool? newValue = (bool?)value;
			if (newValue == true)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value, targetType, parameter, culture);
		}
	}
}
