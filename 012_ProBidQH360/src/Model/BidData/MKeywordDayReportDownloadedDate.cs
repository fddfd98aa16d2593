/*
 * Data model for report download dates, built on its base class.
 */
namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// 数据下载日期
	/// </summary>
	public class MKeywordDayReportDownloadedDate : MKeywordDayReportDownloadedDateBase
	{
		public MKeywordDayReportDownloadedDate()
		{ }
	}
}
