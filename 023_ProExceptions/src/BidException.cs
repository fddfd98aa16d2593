namespace Pro.Exceptions
{
	using Pro.Common.Attributes;
	using Pro.Common.Extensions;

	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// 调价异常
	/// </summary>
	public class BidException : ExceptionBase
	{
		/// <summary>
		/// 枚举
		/// </summary>
		public enum Errors
		{
			/// <summary>
			/// 调价异常
			/// </summary>
			[AttachException(20000, "调价异常")]
			BidException = 20000,

			/// <summary>
			/// 可能需要人工确认
			/// </summary>
			[AttachException(20001, "保存调价规则失败，请及时与客服人员联系获取帮助。")]
			ContactException = 20001,

			// Other names callers give the failed save of a bid rule (each with the same text,
			// since ToString may give any name of a value).
			[AttachException(20001, "保存调价规则失败，请及时与客服人员联系获取帮助。")]
			AddRuleFailure = ContactException,
			[AttachException(20001, "保存调价规则失败，请及时与客服人员联系获取帮助。")]
			SaveFail = ContactException,
			[AttachException(20001, "保存调价规则失败，请及时与客服人员联系获取帮助。")]
			保存调价规则失败 = ContactException,
			[AttachException(20001, "保存调价规则失败，请及时与客服人员联系获取帮助。")]
			系统异常 = ContactException,
		}

		/// <summary>
		/// Uses the general code 20000; ContactException (20001) is reachable only through the
		/// three-argument constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BidException(string message) : this(Errors.BidException, message, null) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BidException(Errors aErrors, string message, Exception e) : base((int)aErrors, message, e)
		{
			// HelpLink is read from the enum value's attached metadata, so every code needs that
			// metadata.
			HelpLink = aErrors.GetAttachException().HelpLink;
		}
	}
}
