/*
 * Managed signature for a SetUnhandledExceptionFilter callback; its argument points to the
 * exception information.
 */
using System.Runtime.InteropServices;

namespace Pro.Common.Win32; 

[UnmanagedFunctionPointer(CallingConvention.Winapi)]
public delegate EXCEPTION_MODE LPTOP_LEVEL_EXCEPTION_FILTER(nint exceptionInfo);
