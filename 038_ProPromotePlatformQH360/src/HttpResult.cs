namespace Pro.PromotePlatformQH360
{
    /// <summary>
    /// The outcome of one sign-in step: Succeed, or the error code and message the step met.
    /// </summary>
    public class HttpResult
    {
        public bool Succeed { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
