namespace Pro.Common
{
    /// <summary>
    /// Progress of a list that is loaded in batches: each callback carries the state and every id
    /// loaded so far.
    /// </summary>
    public static class CommonHandler
    {
        public enum CallBackEnumState
        {
            /// <summary>The first batch.</summary>
            Start,
            /// <summary>A further batch.</summary>
            Back,
            /// <summary>The last batch; AllListId is complete.</summary>
            End
        }

        public class CallBackEventArgs : EventArgs
        {
            public CallBackEnumState LoadState { get; set; }

            public List<string> AllListId { get; set; } = new List<string>();
        }
    }
}
