namespace Pro.ServicesAPI.Model.Request
{
    /// <summary>
    /// The body of a request that binds ad accounts to a contract (sent as JSON).
    /// </summary>
    public class MBindAccountReq
    {
    }
}
