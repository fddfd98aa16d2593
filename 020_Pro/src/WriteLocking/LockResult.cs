namespace WriteLocking
{
    /// <summary>
    /// Outcome of a write-lock request: held already by this thread, got after waiting, or not got.
    /// </summary>
    internal enum LockResult
    {
        ENTER_IMMEDIATELY,
        ENTER_WAITED,
        ENTER_FAIL
    }

    internal static class WriteLockMessages
    {
        /// <summary>
        /// Start of the log line for a write lock that timed out; the wait in ms follows.
        /// </summary>
        internal const string DBLockTimeOut = "DB write lock timeout, ms: ";
    }
}
