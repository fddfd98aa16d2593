/*
 * Wraps RestSharp so every call to the API base URL carries the stored OAuth2 bearer token and
 * renews it when needed. ExecuteAsync and DownloadStreamAsync refresh first when the stored expiry
 * has passed. Otherwise they send once and, on a 401, refresh and retry once. Login starts from
 * GetLoginUrl, and the redirect URL goes to CompleteAuthorizationWithUrlAsync, which trades the
 * code for tokens. Refresh and code trade both post to the token path on the authorization base
 * URL and save the result in the shared store. They run one at a time under one semaphore.
 * Subclasses add their own login query and token-request fields.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using Flurl;
using Pro.Common.HTTP;
using Pro.Common.Logging;
using Pro.Common.Nullability;
using Pro.Common.OAuth.Authenticator;
using Pro.Common.Time;
using Pro.Common.SourceGenerator.Attributes;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Interceptors;
using IAuthenticator = RestSharp.Authenticators.IAuthenticator;
using Method = RestSharp.Method;

namespace Pro.Common.AuthenticatingApiConsumer.OAuth2;

[Disposable(nameof(_renewTokensSemaphore))]
public abstract partial class OAuth2ApiConsumerBase : IAuthenticatingApiConsumer
{
    private readonly ILogger _logger;
    private readonly IRestClientFactory _restClientFactory;
    private readonly IOAuth2AuthorizationStore _authorizationStore;
    private readonly ICurrentTimeOffset _currentTime;
    private readonly Uri _communicationBaseUrl;
    private readonly Uri _authorizationBaseUrl;
    /// <summary>
    /// Reads the access token from the store on each request. A token stored by a refresh is
    /// therefore used by the retry without building a new client.
    /// </summary>
    private readonly Authenticator _authenticator;
    private readonly string _authorizePath;
    private readonly string _getTokenPath;
    /// <summary>
    /// Count of 1. Refresh and code trade both take it, so two calls that each get a 401 refresh in
    /// turn, never at once.
    /// </summary>
    private readonly SemaphoreSlim _renewTokensSemaphore = new(1);
    /// <summary>
    /// Serves as redirect_uri in the login URL and in every token request, and as the prefix that
    /// marks a URL as an authorization callback.
    /// </summary>
    private readonly string _authorizeCallbackUrl;
    private readonly string? _scope;

    /// <summary>
    /// Extra fields for the authorization-code token request, added after grant_type and code.
    /// Called once per trade.
    /// </summary>
    protected abstract IEnumerable<KeyValuePair<string, string>> GetAuthorizationCodeTradeParameters();

    /// <summary>
    /// Lets a subclass add or overwrite login query parameters after the base ones and the scope
    /// are set.
    /// </summary>
    protected abstract void AddAuthorizationBeginQueryParameters(IDictionary<string, string> parameters);

    protected IOAuth2ClientInfoProvider ClientInfoProvider { get; }

    protected OAuth2ApiConsumerBase(ILogger logger, IRestClientFactory restClientFactory, IOAuth2AuthorizationStore authorizationStore,
        ICurrentTimeOffset currentTime, IOAuth2ClientInfoProvider clientInfoProvider,
        Uri communicationBaseUrl, Uri authorizationBaseUrl, string authorizePath, string getTokenPath, string authorizeCallbackUrl,
        string? subscriptionKey = null, string? scope = null)
    {
        _authenticator = new Authenticator(authorizationStore, subscriptionKey);
        _logger = logger;
        _restClientFactory = restClientFactory;
        _authorizationStore = authorizationStore;
        _currentTime = currentTime;
        ClientInfoProvider = clientInfoProvider;
        _communicationBaseUrl = communicationBaseUrl;
        _authorizationBaseUrl = authorizationBaseUrl;
        _authorizePath = authorizePath;
        _getTokenPath = getTokenPath;
        _authorizeCallbackUrl = authorizeCallbackUrl;
        _scope = scope;
    }

    /// <summary>
    /// Asks the factory for a client aimed at the API base URL with the bearer authenticator.
    /// ThrowOnAnyError false returns HTTP failures as responses, so the 401 check can see them.
    /// </summary>
    private IRestClient GetClient()
    {
        return _restClientFactory.Get(options =>
        {
            options.BaseUrl = _communicationBaseUrl;
            options.Authenticator = _authenticator;
            options.ThrowOnAnyError = false;
        });
    }

    public async Task<RestResponse<T>> ExecuteAsync<T>(RestRequest request, Method method, CancellationToken cancellationToken = default)
    {
        var client = GetClient();
        // When the token has expired, the code refreshes first and sends once. The refresh result
        // is not checked, so the request goes out with whatever token the store then holds.
        if (NeedToRefreshToken())
        {
            await TryRefreshOAuthToken(cancellationToken).ConfigureAwait(false);
            return await client.ExecuteAsync<T>(request, method, cancellationToken).ConfigureAwait(false);
        }

        var potentialMistakenAuthorization = await client.ExecuteAsync<T>(request, method, cancellationToken).ConfigureAwait(false);

        // Only a 401 triggers a refresh, and the request is resent only when the refresh reports
        // success. Otherwise the first response is returned, so there are at most two sends per
        // call.
        if (potentialMistakenAuthorization.StatusCode == HttpStatusCode.Unauthorized &&
             await TryRefreshOAuthToken(cancellationToken).ConfigureAwait(false))
        {
            return await client.ExecuteAsync<T>(request, method, cancellationToken).ConfigureAwait(false);
        }

        return potentialMistakenAuthorization;
    }

    public async Task<Stream> DownloadStreamAsync(RestRequest request, CancellationToken cancellationToken = default)
    {
        // The download yields only a stream, so this interceptor records the response status for
        // the 401 check below.
        var headerInterceptor = new ResultCodeInterceptor();
        // Appends to any interceptors the caller set instead of replacing them.
        if (request.Interceptors == null)
        {
            request.Interceptors = new List<Interceptor>(1) { headerInterceptor };
        }
        else
        {
            request.Interceptors.Add(headerInterceptor);
        }

        var client = GetClient();
        if (NeedToRefreshToken())
        {
            await TryRefreshOAuthToken(cancellationToken);
            return await client.DownloadStreamAsync(request, cancellationToken);
        }

        var potentiallyUnauthenticatedStream = await client.DownloadStreamAsync(request, cancellationToken);

        if (headerInterceptor.StatusCode == HttpStatusCode.Unauthorized &&
            await TryRefreshOAuthToken(cancellationToken))
        {
            // Disposes the stream from the rejected attempt before the retry replaces it.
            if (potentiallyUnauthenticatedStream != null)
            {
                await potentiallyUnauthenticatedStream.DisposeAsync();
            }
            return await client.DownloadStreamAsync(request, cancellationToken);
        }

        return potentiallyUnauthenticatedStream;
    }

    public string GetLoginUrl()
    {
        var parameters = new Dictionary<string, string>
        {
            ["response_type"] = "code",
            ["client_id"] = ClientInfoProvider.ClientId,
            ["redirect_uri"] = _authorizeCallbackUrl
        };

        if(_scope != null)
        {
            parameters["scope"] = _scope;
        }

        AddAuthorizationBeginQueryParameters(parameters);

        // Example: scope "read" and no subclass extras give the authorize path with
        // response_type=code, client_id, redirect_uri and scope=read. NullValueHandling.Remove
        // drops parameters whose value is null.
        var url = _authorizationBaseUrl
            .AppendPathSegment(_authorizePath)
            .SetQueryParams(parameters, NullValueHandling.Remove);

        return url;
    }

    public bool IsAuthorizationCallback(string url)
    {
        // A null url gives false. The test is a prefix match against the callback URL, so a query
        // string after it still matches.
        return url?.StartsWith(_authorizeCallbackUrl) ?? false;
    }

    public async Task CompleteAuthorizationWithUrlAsync(string url, CancellationToken token = default)
    {
        // A URL that is not a callback, or a callback without a code parameter, does nothing. Only
        // the first code value is traded.
        if (!IsAuthorizationCallback(url))
        {
            return;
        }
        var uglyUriUrl = new Url(url);
        if (uglyUriUrl.QueryParams.TryGetFirst("code", out var codeObject))
        {
            await TradeAuthorizationCodeForAccessTokensAsync(codeObject.ToString() ?? string.Empty, token);
        }
    }

    private bool NeedToRefreshToken()
    {
        // With no stored expiry the token is never treated as expired, and an expiry equal to now
        // is not yet expired. Example: expiry 12:00:00 and now 12:00:01 gives true.
        var storedData = _authorizationStore.GetAuthorization();
        return storedData.ExpirationDate.HasValue &&
               storedData.ExpirationDate.Value < _currentTime.UtcNow;
    }

    private async Task<bool> TryRefreshOAuthToken(CancellationToken token)
    {
        // Waits with the caller's token, so a cancel while queued throws before any refresh
        // starts. Release sits in finally, so a throwing refresh still frees the lock.
        await _renewTokensSemaphore.WaitAsync(token);
        try
        {
            return await TryRefreshOAuthTokenUnsafeAsync(token);
        }
        finally
        {
            _renewTokensSemaphore.Release();
        }
    }

    private async Task<bool> TryRefreshOAuthTokenUnsafeAsync(CancellationToken token)
    {
        // When the store handles refresh itself, the code awaits that refresh and counts it as
        // success, so the caller resends.
        if (_authorizationStore.OverrideOAuthRefresh())
        {
            await _authorizationStore.RefreshAuthorization();
            return true;
        }

        var storedOAuth = _authorizationStore.GetAuthorization();
        // Without a refresh token, the code hands renewal to the store but reports failure, so the
        // caller does not resend.
        if (string.IsNullOrWhiteSpace(storedOAuth.RefreshToken))
        {
            await _authorizationStore.RefreshAuthorization();
            return false;
        }

        var request = new RestRequest(_getTokenPath)
            .AddParameter("grant_type", "refresh_token", true)
            .AddParameter("refresh_token", storedOAuth.RefreshToken, true);

        return await GetAndStoreAuthorizationAsync(request, token);
    }

    /// <summary>
    /// Writes to the store only on success. Clearing or renewing after a failure happens inside
    /// GetAuthorizationAsync.
    /// </summary>
    private async Task<bool> GetAndStoreAuthorizationAsync(RestRequest request, CancellationToken token)
    {
        var result = await GetAuthorizationAsync(request, token);
        if (result.Successful)
        {
            _authorizationStore.StoreAuthorization(result.Authorization);
        }

        return result.Successful;
    }

    private async Task TradeAuthorizationCodeForAccessTokensAsync(string code, CancellationToken token)
    {
        // Takes the same lock as refresh, so a code trade and a refresh do not write the store at
        // the same time.
        await _renewTokensSemaphore.WaitAsync(token);
        var request = new RestRequest(_getTokenPath)
            .AddParameter("grant_type", "authorization_code", true)
            .AddParameter("code", code, true);

        // Subclass fields follow grant_type and code. Client id, callback URL and secret are added
        // later in GetAuthorizationAsync.
        foreach (var (name, value) in GetAuthorizationCodeTradeParameters())
        {
            request = request.AddParameter(name, value);
        }

        try
        {
            _ = await GetAndStoreAuthorizationAsync(request, token);
        }
        catch (Exception error)
        {
            // Exceptions from the token request are logged, not rethrown, so the completion task
            // finishes normally even when login fails.
            _logger.Error("[{0}] Failed to complete authorization with exception:\n{1}", nameof(OAuth2ApiConsumerBase), error);
        }
        finally
        {
            _renewTokensSemaphore.Release();
        }
    }

    private async Task<GetAuthorizationResult> GetAuthorizationAsync(RestRequest request, CancellationToken token)
    {
        // A separate client on the authorization base URL with no authenticator, so no bearer
        // token goes with token requests. It is disposed when the method ends.
        using var client = _restClientFactory.Get(options =>
        {
            options.BaseUrl = _authorizationBaseUrl;
        });

        // Added to the request passed in, so every refresh and code trade carries the client id
        // and callback URL. client_secret is added only when the provider has one.
        request.AddParameter("client_id", ClientInfoProvider.ClientId, true)
            .AddParameter("redirect_uri", _authorizeCallbackUrl, true);

        if (ClientInfoProvider.ClientSecret is not null)
        {
            request.AddParameter("client_secret", ClientInfoProvider.ClientSecret, true);
        }

        var authorizationResponse = await client.ExecutePostAsync<OAuth2AuthorizationDataReceived>(request, token);

        if (authorizationResponse.IsSuccessful)
        {
            // Expiry is counted from the local time of receipt. For example, expires_in 3600 at
            // 12:00:00 UTC gives 13:00:00. A missing body gives an empty access token, the stored
            // refresh token and an expiry of "now".
            return new GetAuthorizationResult(
                true,
                new OAuth2AuthorizationDataStored(
                    authorizationResponse.Data?.AccessToken ?? string.Empty,
                    string.IsNullOrEmpty(authorizationResponse.Data?.RefreshToken) ? _authorizationStore.GetAuthorization().RefreshToken : authorizationResponse.Data!.RefreshToken,
                    _currentTime.UtcNow.AddSeconds(authorizationResponse.Data?.ExpiresIn ?? 0)
                )
            );
        }

        _logger.Warning("[{0}] Getting Authorization returned status code ({1}) with content: {2}",
            nameof(OAuth2ApiConsumerBase), authorizationResponse.StatusCode, authorizationResponse.Content);
        // A 401 asks the store to renew its authorization. 404, 408, 503 and 504 leave the stored
        // tokens untouched. Any other failure clears them.
        switch (authorizationResponse.StatusCode)
        {
            case HttpStatusCode.Unauthorized:
                _logger.Info("[{0}] Refreshing authorization via storage provider", nameof(OAuth2ApiConsumerBase));
                await _authorizationStore.RefreshAuthorization();
                break;
            case HttpStatusCode.NotFound:
            case HttpStatusCode.RequestTimeout:
            case HttpStatusCode.ServiceUnavailable:
            case HttpStatusCode.GatewayTimeout:
                break;
            default:
                _logger.Info("[{0}] Clearing authorization", nameof(OAuth2ApiConsumerBase));
                _authorizationStore.ClearAuthorization();
                break;
        }

        return new GetAuthorizationResult(false);
    }

    /// <summary>
    /// Adds the bearer header only when the stored access token is not blank. Adds the subscription
    /// key header on every request once a key was given.
    /// </summary>
    private sealed class Authenticator : IAuthenticator
    {
        private readonly IOAuth2AuthorizationStore _authorizationStore;
        private readonly string? _subscriptionKey;

        public Authenticator(IOAuth2AuthorizationStore authorizationStore, string? subscriptionKey = null)
        {
            _authorizationStore = authorizationStore;
            _subscriptionKey = subscriptionKey;
        }

        public ValueTask Authenticate(IRestClient client, RestRequest request, CancellationToken cancellationToken = default)
        {
            var (accessToken, _, _) = _authorizationStore.GetAuthorization();

            if (!accessToken.NullableIsNullOrWhiteSpace())
            {
                request.AddHeader("Authorization", $"Bearer {accessToken}");
            }
            if(_subscriptionKey is not null)
            {
                request.AddHeader("Ocp-Apim-Subscription-Key", _subscriptionKey);
            }

            return ValueTask.CompletedTask;
        }
    }

    /// <summary>
    /// A failed result holds an authorization with empty tokens and no expiry rather than null, so
    /// Authorization is never null.
    /// </summary>
    private sealed class GetAuthorizationResult
    {
        public bool Successful { get; }

        public OAuth2AuthorizationDataStored Authorization { get; }

        public GetAuthorizationResult(bool successful, OAuth2AuthorizationDataStored? authorization = null)
        {
            Successful = successful;
            Authorization = authorization ?? new OAuth2AuthorizationDataStored(string.Empty, string.Empty, null);
        }
    }

    private sealed class ResultCodeInterceptor : Interceptor
    {
        /// <summary>
        /// Stays NoContent until a response passes through. If none does, the 401 check is false
        /// and no retry happens.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; } = HttpStatusCode.NoContent;

        public override async ValueTask AfterHttpRequest(HttpResponseMessage responseMessage,
            CancellationToken cancellationToken)
        {
            // The status is recorded after the base handler has run.
            await base.AfterHttpRequest(responseMessage, cancellationToken);
            StatusCode = responseMessage.StatusCode;
        }
    }
}
