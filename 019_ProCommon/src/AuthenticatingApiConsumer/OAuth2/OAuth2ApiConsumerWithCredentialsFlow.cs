/*
 * A consumer that uses the base authorization-code exchange unchanged. It adds no login query
 * parameters and no extra token-request fields.
 */
using Pro.Common.HTTP;
using Pro.Common.Logging;
using Pro.Common.OAuth.Authenticator;
using Pro.Common.Time;

namespace Pro.Common.AuthenticatingApiConsumer.OAuth2;

public class OAuth2ApiConsumerWithCredentialsFlow : OAuth2ApiConsumerBase
{
    public OAuth2ApiConsumerWithCredentialsFlow(ILogger logger,
        IRestClientFactory restClientFactory, IOAuth2AuthorizationStore authorizationStore, ICurrentTimeOffset currentTime,
        IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl, Uri authorizationBaseUrl, string authorizePath, string getTokenPath, string authorizeCallbackUrl,
        string? subscriptionKey = null, string? scope = null)
        : base(logger, restClientFactory, authorizationStore, currentTime, clientInfoProvider, communicationBaseUrl, authorizationBaseUrl, authorizePath, getTokenPath, authorizeCallbackUrl, subscriptionKey, scope)
    {
    }

    /// <summary>
    /// An empty sequence, so the code trade sends only grant_type, code, client_id, redirect_uri
    /// and client_secret when set.
    /// </summary>
    protected override IEnumerable<KeyValuePair<string, string>> GetAuthorizationCodeTradeParameters() => Enumerable.Empty<KeyValuePair<string, string>>();

    /// <summary>
    /// Left empty, so the login URL keeps only response_type, client_id, redirect_uri and the
    /// optional scope.
    /// </summary>
    protected override void AddAuthorizationBeginQueryParameters(IDictionary<string, string> parameters)
    {

    }
}
