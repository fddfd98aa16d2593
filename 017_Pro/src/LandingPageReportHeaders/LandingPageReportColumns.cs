using System.Runtime.CompilerServices;

namespace LandingPageReportHeaders
{
	/// <summary>
	/// Twenty-seven column indexes of the landing-page report, all starting at -1. A new field also needs its own -1
	/// assignment in the constructor, or it will start at 0 unlike the rest.
	/// </summary>
	internal class LandingPageReportColumns
	{
		/// <summary>
		/// These fields are read and written without locks. Each access sees the latest value, but
		/// increments or compare-and-set sequences need Interlocked or a lock.
		/// </summary>
		internal volatile int AccountId;
		internal volatile int PlanId;
		internal volatile int GroupId;
		internal volatile int KeywordId;
		internal volatile int IdeaId;
		internal volatile int Searchword;
		internal volatile int Device;
		internal volatile int ReportDate;
		internal volatile int ClickWx;
		internal volatile int ClickBtnWx;
		internal volatile int CopyWx;
		internal volatile int OpenWx;
		internal volatile int ScanWx;
		internal volatile int Column14;
		internal volatile int Phone;
		internal volatile int Download;
		internal volatile int Column17;
		internal volatile int Login;
		internal volatile int Dialogue;
		internal volatile int Cart;
		internal volatile int Order;
		internal volatile int Payment;
		internal volatile int Signup;
		internal volatile int Activity;
		internal volatile int TConv1;
		internal volatile int TConv2;
		internal volatile int TConv3;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LandingPageReportColumns()
		{
			AccountId = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			IdeaId = -1;
			Searchword = -1;
			Device = -1;
			ReportDate = -1;
			ClickWx = -1;
			ClickBtnWx = -1;
			CopyWx = -1;
			OpenWx = -1;
			ScanWx = -1;
			Column14 = -1;
			Phone = -1;
			Download = -1;
			Column17 = -1;
			Login = -1;
			Dialogue = -1;
			Cart = -1;
			Order = -1;
			Payment = -1;
			Signup = -1;
			Activity = -1;
			TConv1 = -1;
			TConv2 = -1;
			TConv3 = -1;
		}
	}
}
