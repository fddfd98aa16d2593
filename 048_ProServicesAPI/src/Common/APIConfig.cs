namespace Pro.ServicesAPI.Common
{
    /// <summary>
    /// The session of the service: the token of the signed-in user, sent with every call.
    /// </summary>
    public static class APIConfig
    {
        public static string Token { get; set; }
    }
}
