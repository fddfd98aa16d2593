using System;

namespace Pro.Bidding.ExceptionEx
{
    /// <summary>
    /// A bidding operation refused or failed with a message meant for the user (bad rule input,
    /// a platform API failure code); the bidding clients catch it and show Message.
    /// </summary>
    public class BidException : Exception
    {
        public BidException()
        {
        }

        public BidException(string message) : base(message)
        {
        }

        public BidException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
