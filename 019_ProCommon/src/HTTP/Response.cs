namespace Pro.Common.HTTP;

using System.Collections.ObjectModel;

/// <summary>
/// Represents a response of the given type.
/// </summary>
/// <typeparam name="T">The type of the body.</typeparam>
public class Response<T>
    where T : class
{
    /// <summary>
    /// Flags whether or not the request succeeded and the response body should be used.
    /// </summary>
    public bool IsSuccessful { get; }

    /// <summary>
    /// The numerical status code of the response. E.g. 200, 404, 503.
    /// </summary>
    public int StatusCode { get; }

    /// <summary>
    /// The response headers.
    /// </summary>
    public ReadOnlyDictionary<string, string> Headers { get; }

    /// <summary>
    /// The response body.
    /// </summary>
    public T Body { get; }

    /// <summary>
    /// Headers and body are stored as given; callers should read the body only when IsSuccessful is
    /// true.
    /// </summary>
    public Response(bool isSuccessful, int statusCode, ReadOnlyDictionary<string, string> headers, T body)
    {
        IsSuccessful = isSuccessful;
        StatusCode = statusCode;
        Headers = headers;
        Body = body;
    }
}
