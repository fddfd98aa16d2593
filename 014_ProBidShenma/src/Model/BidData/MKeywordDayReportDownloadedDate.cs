/*
 * Model for keyword day-report download dates; its empty constructor relies on the base class.
 */
namespace Pro.BidShenma.Model.BidData
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class MKeywordDayReportDownloadedDate : MKeywordDayReportDownloadedDateBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKeywordDayReportDownloadedDate() { }
	}

}
