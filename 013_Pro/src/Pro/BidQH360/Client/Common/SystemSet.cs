namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// The client's system settings: the kinds of backup data whose cloud space the backup windows show.
    /// </summary>
    public static class SystemSet
    {
        public enum ByDataType
        {
            Tabs
        }
    }
}
