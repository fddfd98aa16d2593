namespace Pro.API
{
    /// <summary>
    /// The sign-in header of an ad platform's API (each platform's header class implements it).
    /// </summary>
    public interface IAuthHeader
    {
    }
}
