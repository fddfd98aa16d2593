namespace Pro.Common.FileSystem;

/// <summary>
/// Outcome of a file or folder operation.
/// </summary>
public enum IOResult
{
    /// <summary>
    /// The result of the file/folder IO operation is unknown.
    /// </summary>
    Unknown = -1,

    /// <summary>
    /// The file/folder IO was successful.
    /// </summary>
    Success = 0,

    /// <summary>
    /// The file/folder IO operation timed-out.
    /// </summary>
    TimedOut,

    /// <summary>
    /// The specified folder or file was not found by the file/folder IO operation.
    /// </summary>
    NotFound,

    /// <summary>
    /// The file/folder IO operation did not have required access permissions.
    /// </summary>
    Unauthorized,

    /// <summary>
    /// The file/folder IO operation was attempted with unacceptable arguments.
    /// </summary>
    InvalidArgument,

    /// <summary>
    /// The file/folder IO operation was attempted under an invalid state of the system.
    /// </summary>
    InvalidOperation,

    /// <summary>
    /// The file/folder IO operation failed due to an unexpected error.
    /// </summary>
    Error,
}
