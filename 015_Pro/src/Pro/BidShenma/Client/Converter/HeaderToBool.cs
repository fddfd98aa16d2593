/*
 * Tells whether a bound value is the marker header string of the select-all checkbox row, so XAML
 * can treat that row differently from folder rows.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pro.BidShenma.Client.Converter
{
	/// <summary>
	/// 将Header转换为bool
	/// </summary>
	public class HeaderToBool : MarkupExtension, IValueConverter
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var header = value as string;
			// A non-string value, including null, gives false.
			if (null != header && header == "ListCheckBoxHeaderId")
				return true;
			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value, targetType, parameter, culture);
		}
	}
}
