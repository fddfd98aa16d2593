using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;

namespace Pro.BidQH360.UpdateDB
{
    /// <summary>
    /// 账户竞价库的升级（切换账户时、读库之前）：打开账户的库并按 DBVersion 执行较新版本的升级语句（BidDBFactory.InitDataBase）。
    /// </summary>
    public static class DataBaseUpdater
    {
        /// <summary>把账户（accountKey 为账户 id）的竞价库升到最新；库打不开或升级失败时返回 false。</summary>
        public static bool ExecuteDBUpdate(string accountKey, string programVersion)
        {
            long accountId;
            if (!long.TryParse(accountKey, out accountId) || accountId <= 0) return false;
            return BidDBFactory.InitDataBase(BidDBFactory.GetBidDBKey(accountId));
        }
    }

    /// <summary>程序的版本（升级记录写入库的 DBVersion）。</summary>
    public static class UpdateManager
    {
        public static string ProgramVersion => AppGlobal.ProgramVersion;
    }
}
