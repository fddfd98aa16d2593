namespace Pro.Common.HTTP.Results;

/// <summary>
/// The outcome of a request that did not give a response body, such as <see cref="CancelledResult"/> or <see cref="ErrorResult"/>.
/// </summary>
public interface IRequestResult
{
}
