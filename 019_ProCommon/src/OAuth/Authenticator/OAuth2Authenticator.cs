/*
 * Concrete OAuth2 authenticator that passes every constructor argument straight to the base class
 * and adds nothing of its own: the authorization-code trade gets no extra form parameters, and the
 * authorize URL keeps only the base query of response_type, client_id, redirect_uri and an
 * optional scope. Its constructor takes the client secret as a required argument, while the base
 * class leaves it optional.
 */
using System.Collections.Generic;
using System.Linq;
using Pro.Common.Time;

namespace Pro.Common.OAuth.Authenticator;

using System;
using Logging;
using HTTP;

/// <summary>
/// OAuth2 authenticator implementation without additional parameters
/// </summary>
public class OAuth2Authenticator : OAuth2AuthenticatorBase
{
    public OAuth2Authenticator(
        ILogger logger,
        IRestClientFactory restClientFactory,
        IOAuth2AuthorizationStore authorizationStore,
        ICurrentTimeOffset currentTime,
        string clientId,
        Uri authorizationBaseUrl,
        string authorizePath,
        string getTokenPath,
        string authorizeCallbackUrl,
        string clientSecret,
        string? subscriptionKey = null,
        string? scope = null)
        : base(
            logger,
            restClientFactory,
            authorizationStore,
            currentTime,
            clientId,
            authorizationBaseUrl,
            authorizePath,
            getTokenPath,
            authorizeCallbackUrl,
            clientSecret,
            subscriptionKey,
            scope)
    {
    }

    /// <summary>
    /// Empty sequence, so the code-trade request carries only grant_type, code and the credentials
    /// the base class adds.
    /// </summary>
    protected override IEnumerable<KeyValuePair<string, string>> GetAuthorizationCodeTradeParameters() =>
        Enumerable.Empty<KeyValuePair<string, string>>();

    protected override void AddAuthorizationBeginQueryParameters(IDictionary<string, string> parameters)
    {
        // No additional parameters for OAuth2Authenticator
    }
}
