/*
 * Defines an import error whose enum values double as the error codes passed to ExceptionBase. The
 * message-only constructor uses code 21000, and both constructors set HelpLink from what
 * GetAttachException returns for the chosen value.
 */
namespace Pro.Exceptions
{
	using Pro.Common.Attributes;
	using Pro.Common.Extensions;

	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// 导入异常
	/// </summary>
	public class BidImportException : ExceptionBase
	{
		/// <summary>
		/// 枚举
		/// </summary>
		public enum Errors
		{
			/// <summary>
			/// 导入异常
			/// </summary>
			[AttachException(21000, "导入异常")]
			BidException = 21000,
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BidImportException(string message) : this(Errors.BidException, message, null) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BidImportException(Errors aErrors, string message, Exception e) : base((int)aErrors, message, e)
		{
			// Set after the base constructor has run, so this value replaces whatever HelpLink the
			// base left.
			HelpLink = aErrors.GetAttachException().HelpLink;
		}
	}
}
