/*
 * The contract for a client that calls an API with stored authorization. Callers get a login URL,
 * recognise the callback URL, complete authorization from it, and then execute requests or
 * download streams.
 */
using System.IO;
using RestSharp;

namespace Pro.Common.AuthenticatingApiConsumer;

public interface IAuthenticatingApiConsumer
{
    Task CompleteAuthorizationWithUrlAsync(string url, CancellationToken token = default);
    Task<RestResponse<T>> ExecuteAsync<T>(RestRequest request, Method method, CancellationToken cancellationToken = default);
    Task<Stream> DownloadStreamAsync(RestRequest request, CancellationToken cancellationToken = default);

    string GetLoginUrl();

    bool IsAuthorizationCallback(string url);
}
