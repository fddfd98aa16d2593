namespace Pro.Common.OAuth;

/// <summary>
/// The stages of an OAuth2 sign-in.
/// </summary>
public enum CredentialState
{
    /// <summary>
    /// A Consumer is in this state when the user has not yet authorized the application.
    /// </summary>
    Unauthorized,

    /// <summary>
    /// A Consumer is in this state while it waits for the user to authorize the application.
    /// </summary>
    AwaitingAuthorization,

    /// <summary>
    /// A Consumer is in this state when it has a valid authenticated login session
    /// </summary>
    Authorized,

    /// <summary>
    /// A Consumer is in this state when its access token has expired and it can be renewed using the refresh token.
    /// </summary>
    AwaitingRefresh
}
