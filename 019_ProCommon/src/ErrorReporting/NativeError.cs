namespace Pro.Common.ErrorReporting;

/// <summary>
/// An error raised by native code: its type, message, the source file and line it came from, and its stack frames.
/// </summary>
public record NativeError(string Type, string Message, string File, int Line, IReadOnlyList<string> Frames);
