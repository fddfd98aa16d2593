namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 程序缓存结构: a cached plan (no parent) or group (parent = its plan).
    /// </summary>
    public class DataCache
    {
        public long id;

        public int modify;

        public string name;

        public DataCache parent;

        public DataCache()
        {
            this.name = "";
        }
    }
}
