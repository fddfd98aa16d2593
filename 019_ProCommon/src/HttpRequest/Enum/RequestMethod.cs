namespace Pro.Common.HttpRequest.Enum
{
    /// <summary>
    /// The HTTP method of a <see cref="RequestParament"/>; Get and Post are other names of GET and POST.
    /// </summary>
    public enum RequestMethod
    {
        GET = 0,
        Get = GET,
        HEAD = 1,
        POST = 2,
        Post = POST
    }
}
