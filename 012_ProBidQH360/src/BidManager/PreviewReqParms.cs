using Pro.BidQH360.BidManager.Model;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// The body of one rank query job: the queued request, which the job answers in place.
    /// Account is the request seen as the account channel that serves it, so setting its
    /// ChannelType tells the waiter which kind of answer (API position or page) to read.
    /// </summary>
    public class PreviewReqParms
    {
        public PreviewReqParms(MQueue task)
        {
            Task = task;
        }

        public MQueue Task { get; private set; }

        public MQueue Account
        {
            get { return Task; }
        }

        public object OutValue
        {
            get { return Task; }
        }
    }
}
