namespace Pro.Common.OAuth.Authenticator;

/// <summary>
/// A RestSharp authenticator that also drives the interactive sign-in flow.
/// </summary>
public interface IAuthenticator : RestSharp.Authenticators.IAuthenticator
{
    /// <summary>
    ///     Gets the url to the remote services login page.
    ///     This URL will be navigated to at the start of authentication.
    /// </summary>
    /// <returns> A string containing the login url. </returns>
    string GetLoginUrl();

    /// <summary>
    /// True when the URL is the redirect that carries the authorization result.
    /// </summary>
    bool IsAuthorizationCallback(string url);

    /// <summary>
    /// Completes sign-in from the callback URL.
    /// </summary>
    Task CompleteAuthorizationWithUrlAsync(string url, CancellationToken token = default);

    /// <summary>
    /// True when the refresh succeeded.
    /// </summary>
    Task<bool> RefreshAuthorizationAsync(CancellationToken token = default);
}
