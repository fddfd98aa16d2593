/*
 * Maps a value to one of two shared ScheduleControl brushes for WPF binding and back. The value 1
 * gives EnableBrush and any other value gives DisableBrush; ConvertBack returns 1 or 0.
 */
namespace MelriRio
{
	using System;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Windows.Data;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows;

	using System.Windows.Markup;

	public class GridConverter : IValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  object Convert (object value,Type targetType,object parameter,CultureInfo culture)
		{
			int num = 0;
			// Text that is not an integer leaves num at 0, so it gets the disabled brush; a null
			// value throws here.
			int.TryParse(value.ToString (),out num);
			if (num == 1) {
				return ScheduleControl.EnableBrush;
			}
			return ScheduleControl.DisableBrush;
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  object ConvertBack (object value,Type targetType,object parameter,CultureInfo culture)
		{
			Brush brush = (Brush) value;
			// Compares string forms rather than references, so a different brush instance with the
			// same string form as EnableBrush still gives 1.
			if (brush.ToString ().Equals (ScheduleControl.EnableBrush.ToString ())) {
				return 1;
			}		
			else
			{
				return 0;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GridConverter ()
		{
		}
	}
}
