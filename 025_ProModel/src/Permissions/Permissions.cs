namespace Pro.Model.Permissions
{
    /// <summary>
    /// The role of the signed-in user at the service.
    /// </summary>
    public enum PMainRole
    {
        Stop
    }

    /// <summary>
    /// The Shenma bidding the user's service allows: the platform's rank API and preview, and how
    /// many keywords may be bid (set, in all, at top speed). Without a permission all are off.
    /// </summary>
    public class PBiddingShenma
    {
        public bool IsApi { get; set; }
        public bool IsView { get; set; }
        public int SetNumber { get; set; }
        public int MaxNumber { get; set; }
        public int TopspeedMaxNumber { get; set; }
    }

    /// <summary>
    /// The Sogou bidding the user's service allows (keyword numbers; none without a permission).
    /// </summary>
    public class PBiddingSogou
    {
        public int SetNumber { get; set; }
        public int MaxNumber { get; set; }
        public int TopspeedMaxNumber { get; set; }
    }

    /// <summary>
    /// The user's permission of the idea search.
    /// </summary>
    public class PIdeaSearch
    {
    }

    /// <summary>
    /// The user's permission of the Baidu account management.
    /// </summary>
    public class PBaiduManager
    {
    }
}
