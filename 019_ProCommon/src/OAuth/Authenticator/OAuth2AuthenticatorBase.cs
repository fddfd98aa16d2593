/*
 * Implements an OAuth2 authorization-code flow for RestSharp requests: GetLoginUrl builds the
 * authorize URL, CompleteAuthorizationWithUrlAsync takes the redirect back and trades its code for
 * tokens, and Authenticate adds a bearer header to each outgoing request, refreshing the stored
 * tokens first when they have expired. Tokens live in the injected authorization store, and the
 * code paths that refresh or replace them run under one single-slot semaphore. Subclasses supply
 * extra parameters for the authorize URL and for the code trade.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl;
using RestSharp;
using RestSharp.Authenticators;
using Pro.Common.Time;
using System.Threading;
using System.Net;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.OAuth.Authenticator;
using System;
using Logging;
using HTTP;

/// <summary>
/// OAuth2 authenticator
/// </summary>
[Disposable(new[] { "_renewTokensSemaphore" })]
public abstract partial class OAuth2AuthenticatorBase : IAuthenticator, IDisposable
{
    // Treat the access token as expired a bit before it actually expires to prevent HTTP 401 errors.
    private const int TOKEN_EXPIRATION_MARGIN_IN_SECONDS = 300;

    private readonly ILogger _logger;
    private readonly IRestClientFactory _restClientFactory;
    private readonly IOAuth2AuthorizationStore _authorizationStore;
    private readonly ICurrentTimeOffset _currentTime;

    private readonly string _clientId;
    private readonly string? _clientSecret;
    private readonly Uri _authorizationBaseUrl;
    private readonly string _authorizePath;
    private readonly string _getTokenPath;
    private readonly string _authorizeCallbackUrl;
    private readonly string? _subscriptionKey;
    private readonly string? _scope;

    // Single slot, so refreshes and code trades run one at a time; SemaphoreSlim is not reentrant,
    // so code already holding it must call only the Unsafe variant.
    private readonly SemaphoreSlim _renewTokensSemaphore = new(1);

    // Extra form parameters appended to the authorization-code token request after grant_type and
    // code.
    protected abstract IEnumerable<KeyValuePair<string, string>> GetAuthorizationCodeTradeParameters();

    // Called after the standard query keys are set, so implementations can add keys or overwrite
    // response_type, client_id, redirect_uri or scope.
    protected abstract void AddAuthorizationBeginQueryParameters(IDictionary<string, string> parameters);

    protected OAuth2AuthenticatorBase(
        ILogger logger,
        IRestClientFactory restClientFactory,
        IOAuth2AuthorizationStore authorizationStore,
        ICurrentTimeOffset currentTime,
        string clientId,
        Uri authorizationBaseUrl,
        string authorizePath,
        string getTokenPath,
        string authorizeCallbackUrl,
        string? clientSecret = null,
        string? subscriptionKey = null,
        string? scope = null) =>
        (_logger, _restClientFactory, _authorizationStore, _currentTime,
            _clientId, _clientSecret, _authorizationBaseUrl, _authorizePath, _getTokenPath, _authorizeCallbackUrl, _subscriptionKey, _scope) =
        (logger, restClientFactory, authorizationStore, currentTime, clientId, clientSecret,
            authorizationBaseUrl, authorizePath, getTokenPath, authorizeCallbackUrl, subscriptionKey, scope);

    public async ValueTask Authenticate(IRestClient client, RestRequest request,
        CancellationToken cancellationToken = default)
    {
        (bool successful, OAuth2AuthorizationDataStored? authorization) = await GetAuthorizationAndRefreshIfRequiredAsync(token: cancellationToken);
        // When no usable authorization exists or the refresh fails, the request goes out without
        // an Authorization header instead of failing here.
        if (!successful)
            return;

        request.AddHeader("Authorization", $"Bearer {authorization!.AccessToken}");
        request.AddHeader("Accept", "application/json");
        if (_subscriptionKey != null)
            request.AddHeader("Ocp-Apim-Subscription-Key", _subscriptionKey);
    }

    public string GetLoginUrl()
    {
        // With a scope configured the query carries response_type=code, client_id, redirect_uri
        // and scope, plus whatever the subclass adds; Flurl encodes the values when building the
        // URL.
        IDictionary<string, string> parameters = new Dictionary<string, string>
        {
            ["response_type"] = "code",
            ["client_id"] = _clientId,
            ["redirect_uri"] = _authorizeCallbackUrl
        };
        if (_scope != null)
            parameters["scope"] = _scope;

        AddAuthorizationBeginQueryParameters(parameters);

        string url = _authorizationBaseUrl
            .AppendPathSegment(_authorizePath)
            .SetQueryParams(parameters);

        return url;
    }

    // Plain prefix match against the configured callback URL; a null URL yields false.
    public bool IsAuthorizationCallback(string? url) =>
        url?.StartsWith(_authorizeCallbackUrl) ?? false;

    public async Task CompleteAuthorizationWithUrlAsync(string url, CancellationToken token = default)
    {
        if (!IsAuthorizationCallback(url))
            return;

        var query = new Url(url).QueryParams;
        // Only the first code value is used; a callback URL without a code leaves the store
        // unchanged.
        if (query.TryGetFirst("code", out object? value))
            await TradeAuthorizationCodeForAccessTokensAsync(value.ToString()!, token);
    }

    // Refreshes even when the stored token is still valid, but still returns false without
    // contacting the server when no refresh token is stored.
    public async Task<bool> RefreshAuthorizationAsync(CancellationToken token = default)
    {
        (bool successful, OAuth2AuthorizationDataStored? _) = await GetAuthorizationAndRefreshIfRequiredAsync(forceRefresh: true, token);
        return successful;
    }

    // This is blocking to prevent multiple tasks from trying to get an authorization token at the same time (e.g. multiple retried requests).
    private async ValueTask<GetAuthorizationResult> GetAuthorizationAndRefreshIfRequiredAsync(bool forceRefresh = false, CancellationToken token = default)
    {
        // If cancellation fires while waiting, WaitAsync throws before the try block, so Release
        // is skipped, which is correct because no slot was taken.
        await _renewTokensSemaphore.WaitAsync(token);

        try
        {
            GetAuthorizationResult result = await GetAuthorizationAndRefreshIfRequiredUnsafeAsync(forceRefresh, token);
            return result;
        }
        finally
        {
            // Use try/finally to ensure the semaphore gets released as soon as there's an "exit point" between the Wait() and Release()
            _renewTokensSemaphore.Release();
        }
    }

    /// <summary>
    /// This is an "internal" method to get the authorization and refresh the authorization if required.
    /// This method is not thread-safe. For that, use <see cref="GetAuthorizationAndRefreshIfRequiredAsync"/>.
    /// </summary>
    private async ValueTask<GetAuthorizationResult> GetAuthorizationAndRefreshIfRequiredUnsafeAsync(bool forceRefresh, CancellationToken token = default)
    {
        OAuth2AuthorizationDataStored authorization = _authorizationStore.GetAuthorization();
        // With no refresh token nothing can be renewed, so this reports failure even if an access
        // token is stored.
        if (string.IsNullOrWhiteSpace(authorization.RefreshToken))
        {
            _logger.Debug("[{0}] Cannot refresh authorization without refresh token", nameof(OAuth2AuthenticatorBase));
            return new GetAuthorizationResult(false);
        }

        // The stored expiry already has the 300-second margin subtracted, so this check triggers a
        // refresh early.
        if (IsTokenExpired(authorization.ExpirationDate) || forceRefresh)
        {
            var request = new RestRequest(_getTokenPath)
                .AddParameter("grant_type", "refresh_token")
                .AddParameter("refresh_token", authorization.RefreshToken);
            return await GetAndStoreAuthorizationAsync(request, token);
        }

        return new GetAuthorizationResult(true, authorization);
    }

    // A missing expiration counts as expired, forcing a refresh; an expiry exactly equal to now is
    // not yet expired.
    private bool IsTokenExpired(DateTimeOffset? expirationDate) =>
        !expirationDate.HasValue || expirationDate.Value < _currentTime.UtcNow;

    private async Task TradeAuthorizationCodeForAccessTokensAsync(string code, CancellationToken token)
    {
        // Takes the same semaphore as refreshes so a code trade and a refresh cannot interleave
        // their writes to the store.
        await _renewTokensSemaphore.WaitAsync(token);

        var request = new RestRequest(_getTokenPath)
            .AddParameter("grant_type", "authorization_code")
            .AddParameter("code", code);
        foreach (KeyValuePair<string, string> pair in GetAuthorizationCodeTradeParameters())
            request = request.AddParameter(pair.Key, pair.Value);

        try
        {
            // The result is discarded and exceptions are logged below, so a failed trade shows
            // only in the log and in the store's contents.
            await GetAndStoreAuthorizationAsync(request);
        }
        catch (Exception e)
        {
            _logger.Error("[{0}] Failed to complete authorization with exception:\n{1}", nameof(OAuth2AuthenticatorBase), e);
        }
        finally
        {
            _renewTokensSemaphore.Release();
        }
    }

    private async Task<GetAuthorizationResult> GetAndStoreAuthorizationAsync(RestRequest request, CancellationToken token = default)
    {
        var result = await GetAuthorizationAsync(request, token);
        // The store is written only on success; failure handling of the store happens inside
        // GetAuthorizationAsync.
        if (result.Successful)
        {
            _authorizationStore.StoreAuthorization(result.Authorization);
        }

        return result;
    }

    private async Task<GetAuthorizationResult> GetAuthorizationAsync(RestRequest request, CancellationToken token = default)
    {
        // A client is created per call and disposed at the end; the token path is resolved against
        // the authorization base URL.
        using var client = _restClientFactory.Get(options => options.BaseUrl = _authorizationBaseUrl);

        // Client credentials and redirect URI are added here for both grant types, so callers set
        // only the grant-specific parameters.
        request.AddParameter("client_id", _clientId);
        request.AddParameter("redirect_uri", _authorizeCallbackUrl);
        if (_clientSecret != null)
        {
            request.AddParameter("client_secret", _clientSecret);
        }

        RestResponse<OAuth2AuthorizationDataReceived> response = await client.ExecutePostAsync<OAuth2AuthorizationDataReceived>(request, token);

        if (!response.IsSuccessful)
        {
            _logger.Warning("[{0}] Getting Authorization returned status code ({1}) with content: {2}", nameof(OAuth2AuthenticatorBase), response.StatusCode, response.Content);
            // 404, 408, 503 and 504 keep the stored tokens so a later attempt can try again; any
            // other failure status, such as 400 or 401, clears the store, after which calls fail
            // at the refresh-token check until a new login completes.
            switch (response.StatusCode)
            {
                // Keep credentials in case of temporary problems:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.RequestTimeout:
                case HttpStatusCode.ServiceUnavailable:
                case HttpStatusCode.GatewayTimeout:
                    break;
                default:
                    _logger.Info("[{0}] Clearing authorization", nameof(OAuth2AuthenticatorBase));
                    _authorizationStore.ClearAuthorization();
                    break;
            }

            return new GetAuthorizationResult(false);
        }

        // The expiry is shortened by the margin and floored at zero: expires_in 3600 gives now
        // plus 3300 seconds, while 200 or a missing value gives now, so the next call after any
        // time has passed refreshes again.
        int marginedExpirationInSeconds = Math.Max(0, (response.Data?.ExpiresIn ?? 0) - TOKEN_EXPIRATION_MARGIN_IN_SECONDS);

        return new GetAuthorizationResult(
            true,
            new OAuth2AuthorizationDataStored(
                AccessToken: response.Data?.AccessToken ?? string.Empty,
                RefreshToken: string.IsNullOrEmpty(response.Data?.RefreshToken) ? _authorizationStore.GetAuthorization().RefreshToken : response.Data!.RefreshToken,
                ExpirationDate: _currentTime.UtcNow.AddSeconds(marginedExpirationInSeconds)));
    }

    // Outcome of a token lookup; Authorization is never null, because a null argument becomes an
    // empty record with no expiry, and Deconstruct lets callers unpack it as a tuple.
    private sealed class GetAuthorizationResult
    {
        public bool Successful { get; }

        public OAuth2AuthorizationDataStored Authorization { get; }

        public GetAuthorizationResult(bool successful, OAuth2AuthorizationDataStored? authorization = null)
        {
            Successful = successful;
            Authorization = authorization ?? new OAuth2AuthorizationDataStored(string.Empty, string.Empty, null);
        }

        public void Deconstruct(out bool successful, out OAuth2AuthorizationDataStored authorization)
        {
            successful = Successful;
            authorization = Authorization;
        }
    }
}
