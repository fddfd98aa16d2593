/*
 * Builds OAuth2 API consumers that share one logger, REST client factory and time-offset source,
 * held by the factory, with per-call endpoints and credentials. Both create methods take the same
 * arguments and pass them through unchanged in the same order. They differ only in the concrete
 * consumer they construct: one for the PKCE flow and one for the credentials flow. The factory
 * keeps no per-consumer state, so each call returns a new, independent consumer.
 */
using System;
using Pro.Common.HTTP;
using Pro.Common.Logging;
using Pro.Common.OAuth.Authenticator;
using Pro.Common.Time;

namespace Pro.Common.AuthenticatingApiConsumer;

public class AuthenticatingApiConsumerFactory : IAuthenticatingApiConsumerFactory
{
    /// <summary>
    /// Dependencies held once here and handed to every consumer this factory creates.
    /// </summary>
    private readonly IRestClientFactory _restClientFactory;
    private readonly ICurrentTimeOffset _currentTimeOffset;
    private readonly ILogger _logger;

    public AuthenticatingApiConsumerFactory(
        IRestClientFactory restClientFactory,
        ICurrentTimeOffset currentTimeOffset,
        ILogger logger)
    {
        _restClientFactory = restClientFactory;
        _currentTimeOffset = currentTimeOffset;
        _logger = logger;
    }

    /// <summary>
    /// Passes the shared dependencies first, then the caller's store, client info, URLs and paths;
    /// subscriptionKey and scope stay null unless supplied.
    /// </summary>
    public IAuthenticatingApiConsumer CreateOAuth2ConsumerWithPkceFlow(
        IOAuth2AuthorizationStore authorizationStore,
        AuthenticatingApiConsumer.OAuth2.IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl,
        Uri authorizationBaseUrl,
        string authorizePath,
        string getTokenPath,
        string authorizeCallbackUrl,
        string? subscriptionKey = null,
        string? scope = null) =>
        new OAuth2.OAuth2ApiConsumerWithPkceFlow(
            _logger,
            _restClientFactory,
            authorizationStore,
            _currentTimeOffset,
            clientInfoProvider,
            communicationBaseUrl,
            authorizationBaseUrl,
            authorizePath,
            getTokenPath,
            authorizeCallbackUrl,
            subscriptionKey,
            scope);

    /// <summary>
    /// Takes the same arguments as the PKCE method, so a caller can switch flows by changing only
    /// the method it calls.
    /// </summary>
    public IAuthenticatingApiConsumer CreateOAuth2ConsumerWithCredentialsFlow(
        IOAuth2AuthorizationStore authorizationStore,
        AuthenticatingApiConsumer.OAuth2.IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl,
        Uri authorizationBaseUrl,
        string authorizePath,
        string getTokenPath,
        string authorizeCallbackUrl,
        string? subscriptionKey = null,
        string? scope = null) =>
        new OAuth2.OAuth2ApiConsumerWithCredentialsFlow(
            _logger,
            _restClientFactory,
            authorizationStore,
            _currentTimeOffset,
            clientInfoProvider,
            communicationBaseUrl,
            authorizationBaseUrl,
            authorizePath,
            getTokenPath,
            authorizeCallbackUrl,
            subscriptionKey,
            scope);
}
