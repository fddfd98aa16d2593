namespace Pro.Bidding.Common
{
    /// <summary>
    /// One column of the keyword grid as the user set it: which field, its title, place, width and
    /// whether it shows.
    /// </summary>
    public class MColumnSetItem
    {
        public string ColumnName { get; set; }

        public string DisplayName { get; set; }

        public int Index { get; set; }

        public bool Visible { get; set; }

        public double Width { get; set; }

        public MColumnSetItem Copy()
        {
            return (MColumnSetItem)MemberwiseClone();
        }
    }

    /// <summary>
    /// The client-wide settings kept in bid.ini: the network options and the bidding switches.
    /// </summary>
    public class AppBidSettingItem
    {
        public bool IsProxyOpen { get; set; }

        /// <summary>
        /// Value of Pro.Common.HttpRequest.Enum.ESecurityProtocolType.
        /// </summary>
        public int SecurityProtocolType { get; set; }

        public bool IsAutoBidding { get; set; }

        public bool IsBidKeepAlive { get; set; }

        /// <summary>
        /// The launcher signs in by itself / keeps the password.
        /// </summary>
        public bool IsAutoLogin { get; set; }

        public bool IsRememberPWD { get; set; }
    }
}
