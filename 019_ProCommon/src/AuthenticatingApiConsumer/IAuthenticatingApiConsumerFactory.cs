/*
 * Builds authenticating API consumers in one of two OAuth2 flavours. Both factory methods take the
 * same inputs: the token store, the client identity, an API base URL, the authorization server
 * base URL with its authorize and token paths, and a callback URL. An optional subscription key
 * and an optional scope can also be passed.
 */
using Pro.Common.AuthenticatingApiConsumer.OAuth2;
using Pro.Common.OAuth.Authenticator;

namespace Pro.Common.AuthenticatingApiConsumer;

public interface IAuthenticatingApiConsumerFactory
{
    /// <summary>
    /// Returns a consumer that adds a PKCE code challenge to the login URL and the matching
    /// verifier to the code trade.
    /// </summary>
    IAuthenticatingApiConsumer CreateOAuth2ConsumerWithPkceFlow(
        IOAuth2AuthorizationStore authorizationStore,
        IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl, Uri authorizationBaseUrl, string authorizePath, string getTokenPath,
        string authorizeCallbackUrl, string? subscriptionKey = null, string? scope = null);

    IAuthenticatingApiConsumer CreateOAuth2ConsumerWithCredentialsFlow(
        IOAuth2AuthorizationStore authorizationStore,
        IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl, Uri authorizationBaseUrl, string authorizePath, string getTokenPath,
        string authorizeCallbackUrl, string? subscriptionKey = null, string? scope = null);
}
