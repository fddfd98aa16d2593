using System.Runtime.CompilerServices;

namespace ConvReportHeaders
{
	/// <summary>
	/// Nine column indexes of the conversion report, each starting at -1 rather than the default 0. Volatile gives visibility
	/// across threads without locks, but not atomic updates.
	/// </summary>
	internal class ConvReportColumns
	{
		internal volatile int ReportDate;
		internal volatile int Column02;
		internal volatile int PlanId;
		internal volatile int GroupId;
		internal volatile int KeywordId;
		internal volatile int Conv;
		internal volatile int Column07;
		internal volatile int Column08;
		internal volatile int Device;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConvReportColumns()
		{
			ReportDate = -1;
			Column02 = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			Conv = -1;
			Column07 = -1;
			Column08 = -1;
			Device = -1;
		}
	}
}
