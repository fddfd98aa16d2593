namespace Pro.PlatformShenma.Model
{
    /// <summary>
    /// The platform's answer to a token request: the token, or an error code and its text.
    /// </summary>
    public class MAccessToken
    {
        public long error { get; set; }

        public string errordesc { get; set; }

        public string token { get; set; }
    }

    /// <summary>
    /// The platform's answer when a sign-in form is not accepted.
    /// </summary>
    public class MConfirmAuthorization
    {
        public string error { get; set; }

        public string error_description { get; set; }
    }
}
