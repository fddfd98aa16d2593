namespace Pro.Error
{
    /// <summary>
    /// The outcome of a check by error code: IsError, the code and the platform's message for it.
    /// </summary>
    public class ValidResult
    {
        public bool IsError { get; set; }
        public long ErrorCode { get; set; }
        public string Message { get; set; }
    }
}
