/*
 * Empty IRequestResult record; it carries no data beyond its type.
 */
namespace Pro.Common.HTTP.Results;

public record CancelledResult : IRequestResult;
