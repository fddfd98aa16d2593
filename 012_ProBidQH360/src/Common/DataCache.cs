namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 程序缓存结构
    /// </summary>
    public class DataCache
    {
        public long id;

        public int modify;

        public string name;

        /// <summary>
        /// A null parent marks a plan entry. A set parent marks a group under that plan, as the
        /// helper's uuid indexer reads it.
        /// </summary>
        public DataCache parent;
        public DataCache()
        {
            this.name = "";
        }
    }
}
