/*
 * Holds the outcome of a login: a status, a message and an untyped data payload.
 */
namespace Pro.BidSogou.AccountManager.AccountHandler
{
    public class LoginResult
    {
        public string Message { get; set; }

        public object Data { get; set; }

        public ResultStaus Status { get; set; }
    }
}
