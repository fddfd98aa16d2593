/*
 * Flattens HTTP headers into RestSharp header parameters, one per value, so a header carrying two
 * values yields two same-named parameters.
 */
namespace Pro.Common.HTTP;

using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using RestSharp;

internal static class HttpHeadersExtensions
{
    public static IReadOnlyCollection<HeaderParameter> GetHeaderParameters(
        this HttpHeaders httpHeaders) =>
        httpHeaders
            .SelectMany(x => x.Value.Select(y => (x.Key, y)))
            .Select(x => new HeaderParameter(x.Key, x.Item2))
            .ToList();
}
