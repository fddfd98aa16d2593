namespace Pro.Common.HTTP;

using System.Collections.Generic;

/// <summary>
/// Represents a request without a body.
/// </summary>
public class Request : Request<object>;

/// <summary>
/// Represents a request with a body of type T
/// </summary>
/// <typeparam name="T">The class type of the body.</typeparam>
public class Request<T>
    where T : class
{
    /// <summary>
    /// Request Method
    /// </summary>
    public Method Method { get; set; }

    /// <summary>
    /// Target URL
    /// </summary>
    public string URL { get; set; }

    /// <summary>
    /// Request headers to include with the request.
    /// </summary>
    public Dictionary<string, string> Headers { get; set; } = [];

    /// <summary>
    /// Body content to include with the request.
    /// </summary>
    public virtual T Body { get; set; }
}
