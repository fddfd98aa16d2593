/*
 * Exception base class that carries an integer error code. All four constructors chain to the
 * code, message and inner one, which stores the code and, only when no inner exception is given,
 * also uses it as HResult.
 */
namespace Pro.Exceptions
{
	using System;
	using System.Runtime.CompilerServices;


	public class ExceptionBase : Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionBase(string msg, int aErrorCode = 0) : this(aErrorCode, msg, null) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionBase(string msg, Exception e, int aErrorCode = 0) : this(aErrorCode, msg, e) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionBase(int aErrorCode, string message) : this(aErrorCode, message, null) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionBase(int aErrorCode, string message, Exception e) : base(message, e)
		{
			this.ErrorCode = aErrorCode;

			// With an inner exception, HResult keeps the value the Exception base gave it; with a
			// null inner, code 21000 gives HResult 21000.
			if (e == null)
			{
				this.HResult = aErrorCode;
			}
		}

		int mErrorCode;

		public int ErrorCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.mErrorCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.mErrorCode = value;
			}
		}
	}
}
