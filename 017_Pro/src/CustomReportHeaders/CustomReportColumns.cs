using System.Runtime.CompilerServices;

namespace CustomReportHeaders
{
	/// <summary>
	/// Fourteen column indexes of the custom report, all set to -1 by the constructor instead of the default 0.
	/// </summary>
	internal class CustomReportColumns
	{
		/// <summary>
		/// Volatile makes each read see another thread's latest write, but a read followed by a
		/// write is not atomic.
		/// </summary>
		internal volatile int ReportDate;
		internal volatile int Column02;
		internal volatile int PlanId;
		internal volatile int GroupId;
		internal volatile int KeywordId;
		internal volatile int UsefulConversation;
		internal volatile int SumConversation;
		internal volatile int UsefulCustomer;
		internal volatile int SumCustomer;
		internal volatile int Message;
		internal volatile int SumMessage;
		internal volatile int Column12;
		internal volatile int Column13;
		internal volatile int Device;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CustomReportColumns()
		{
			ReportDate = -1;
			Column02 = -1;
			PlanId = -1;
			GroupId = -1;
			KeywordId = -1;
			UsefulConversation = -1;
			SumConversation = -1;
			UsefulCustomer = -1;
			SumCustomer = -1;
			Message = -1;
			SumMessage = -1;
			Column12 = -1;
			Column13 = -1;
			Device = -1;
		}
	}
}
