/*
 * Four HTTP verbs for callers to choose among: GET, POST, PUT and DELETE.
 */
namespace Pro.Common.HTTP;

public enum Method
{
    GET,
    POST,
    PUT,
    DELETE
}
