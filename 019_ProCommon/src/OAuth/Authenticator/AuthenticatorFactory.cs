/*
 * Builds OAuth2Authenticator instances, combining its injected REST client factory, time source
 * and logger with the per-call store, client credentials and endpoint settings. Each call returns
 * a new authenticator with its own token-refresh semaphore, so refreshes are serialized per
 * instance even when several authenticators share one authorization store.
 */
using System;
using Pro.Common.Time;

namespace Pro.Common.OAuth.Authenticator;

using Logging;
using HTTP;

public class AuthenticatorFactory : IAuthenticatorFactory
{
    private readonly IRestClientFactory _restClientFactory;
    private readonly ICurrentTimeOffset _currentTimeOffset;
    private readonly ILogger _logger;

    public AuthenticatorFactory(IRestClientFactory restClientFactory, ICurrentTimeOffset currentTimeOffset, ILogger logger) =>
        (_restClientFactory, _currentTimeOffset, _logger) = (restClientFactory, currentTimeOffset, logger);

    [Obsolete("Please use IAuthenticatingApiConsumerFactory instead")]
    public IAuthenticator CreateOAuth2Authenticator(IOAuth2AuthorizationStore authorizationStore,
        string clientId,
        Uri authorizationBaseUrl,
        string authorizePath,
        string getTokenPath,
        string authorizeCallbackUrl,
        string clientSecret,
        string? subscriptionKey = null,
        string? scope = null) =>
        new OAuth2Authenticator(_logger, _restClientFactory, authorizationStore, _currentTimeOffset, clientId, authorizationBaseUrl,
            authorizePath, getTokenPath, authorizeCallbackUrl, clientSecret, subscriptionKey, scope);
}
