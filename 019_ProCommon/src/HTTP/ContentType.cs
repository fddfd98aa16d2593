/*
 * Two request body encodings, JSON and form URL-encoded, for callers to choose between.
 */
namespace Pro.Common.HTTP;

public enum ContentType
{
    JSON,
    FormURLEncoded,
}
