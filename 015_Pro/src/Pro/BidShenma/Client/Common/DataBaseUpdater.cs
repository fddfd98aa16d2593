using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.DBFactory;
using Pro.Common;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 账户竞价库的升级：库的表按 BidDataSchema 在打开时建齐（缺的表补上），所以升级就是打开一次账户的库。
    /// </summary>
    public static class DataBaseUpdater
    {
        /// <summary>把账户（accountKey 为账户 id）的竞价库升到程序的版本；库打不开时返回 false。</summary>
        public static bool ExecuteDBUpdate(string accountKey, string programVersion)
        {
            long accountId = MyConvert.ToLong(accountKey);
            if (accountId <= 0) return false;
            return BidDataSchema.Open(BTask.AccountKey(accountId)) != null;
        }
    }
}
