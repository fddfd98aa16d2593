/*
 * Hands out RestSharp clients backed by cached HttpClient instances, one for each distinct
 * combination of timeout, user agent, Expect-continue setting and base URL. Get seeds the options
 * with the factory's user agent and lets the caller adjust them. It then fetches or creates the
 * matching HttpClient and clears the settings already applied to that client. Last, it builds a
 * RestClient that leaves the shared HttpClient undisposed.
 */
namespace Pro.Common.HTTP;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using RestSharp;
using SourceGenerator.Attributes;

[Disposable]
public sealed partial class RestClientFactory : IRestClientFactory
{
    public RestClientFactory(string userAgent, int maxConcurrentDownloadLimit)
    {
        _userAgent = userAgent;
        _maxConcurrentDownloadLimit = maxConcurrentDownloadLimit;
    }

    /// <summary>
    /// Keys are option snapshots compared by RestClientOptionsComparer rather than by reference, so
    /// two Get calls with equal settings reuse one HttpClient.
    /// </summary>
    private readonly ConcurrentDictionary<RestClientOptions, HttpClient> _cachedClients = new(new RestClientOptionsComparer());
    private readonly string _userAgent;
    private readonly int _maxConcurrentDownloadLimit;

    /// <summary>
    /// The cached-client key is copied from the options, so the client must be fetched after the
    /// caller's changes and before CleanOptions resets them.
    /// </summary>
    public IRestClient Get(ConfigureRestClient configureClient = null, ConfigureSerialization configureSerialization = null)
    {
        var options = GetDefaultClientOptions();
        configureClient?.Invoke(options);
        var httpClient = GetHttpClient(options);
        CleanOptions(options);

        return new RestClient(httpClient, options, disposeHttpClient: false, configureSerialization);
    }

    private RestClientOptions GetDefaultClientOptions()
    {
        return new RestClientOptions
        {
            UserAgent = _userAgent,
        };
    }

    private HttpClient GetHttpClient(RestClientOptions options)
    {
        // A separate copy is the key because CleanOptions later mutates the caller's options
        // object; mutating a stored key would change its hash and strand the cache entry.
        var key = new RestClientOptions
        {
            Timeout = options.Timeout,
            UserAgent = options.UserAgent,
            Expect100Continue = options.Expect100Continue,
            BaseUrl = options.BaseUrl,
        };
        return _cachedClients.GetOrAdd(key, CreateHttpClient);
    }

    /// <summary>
    /// Example: if a caller set UserAgent to null or empty, the created client still sends the
    /// factory's agent, while the cache key keeps the null value.
    /// </summary>
    private HttpClient CreateHttpClient(RestClientOptions options)
    {
        // This is important because the RestClient and requests from that class expect
        // HttpClient.Defaults.UserAgent to be set.
        var userAgent = string.IsNullOrEmpty(options.UserAgent) ? _userAgent : options.UserAgent;

        // Each cached client gets its own handler, so the connection cap applies per cached client
        // and server, not across the whole factory.
        var httpMessageHandler = new HttpClientHandler { MaxConnectionsPerServer = _maxConcurrentDownloadLimit };
        var httpClient = new HttpClient(httpMessageHandler);

        if (options.Timeout.HasValue)
        {
            httpClient.Timeout = options.Timeout.Value;
        }
        httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", userAgent);

        if (options.Expect100Continue.HasValue)
        {
            httpClient.DefaultRequestHeaders.ExpectContinue = options.Expect100Continue;
        }

        return httpClient;
    }

    // Reset the options that were already applied to the cached HttpClient
    private static void CleanOptions(RestClientOptions options)
    {
        options.Timeout = null;
        options.UserAgent = null;
        options.Expect100Continue = null;
    }

    // Compares options by the settings that shape the cached HttpClient
    private sealed class RestClientOptionsComparer : IEqualityComparer<RestClientOptions>
    {
        /// <summary>
        /// Two nulls are equal and one null is not; otherwise all four cached settings must match,
        /// with UserAgent compared as an ordinal string.
        /// </summary>
        public bool Equals(RestClientOptions x, RestClientOptions y)
        {
            if (x is null)
            {
                return y is null;
            }

            if (y is null)
            {
                return false;
            }

            return x.Timeout == y.Timeout &&
                   x.UserAgent == y.UserAgent &&
                   x.Expect100Continue == y.Expect100Continue &&
                   Equals(x.BaseUrl, y.BaseUrl);
        }

        private static bool Equals(Uri x, Uri y)
        {
            if (x is null)
            {
                return y is null;
            }

            if (y is null)
            {
                return false;
            }

            return x.Equals(y);
        }

        public int GetHashCode(RestClientOptions obj)
        {
            // Hashes the same four fields that Equals compares, so equal keys land in the same
            // bucket.
            return HashCode.Combine(obj.Timeout, obj.UserAgent, obj.Expect100Continue, obj.BaseUrl);
        }
    }
}
