/*
 * Declares three exception types for OAuth failures, each passing its detail string to the base
 * Exception message.
 */
using System;

namespace Pro.Common.OAuth.Authenticator.Exceptions
{
    /// <summary>
    /// Internal, so callers outside this assembly cannot catch it by type.
    /// </summary>
    internal class OAuthFatalException : Exception
    {
        public OAuthFatalException(string detail) : base(detail) { }
    }

    public class OAuthResourceUnavailableException : Exception
    {
        public OAuthResourceUnavailableException(string detail) : base(detail) { }
    }

    public class OAuthNotAuthorizedException : Exception
    {
        public OAuthNotAuthorizedException(string detail) : base(detail) { }
    }
}
