/*
 * Holds an account ID, a boolean result and a message as plain settable properties.
 */
namespace Pro.BidSogou.Common
{
    public class DeleteResult
    {
        public long AccountID
        {
            get;set;
        }

        public bool Result
        {
            get;set;
        }

        public string Message
        {
            get;set;
        }
    }
}
