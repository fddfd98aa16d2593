using System;
using System.Collections.Concurrent;
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidSogou.Dal.BidData;

namespace Pro.BidSogou.Bll.BidData
{
    public partial class BBidKeywordRules
    {
        private static readonly ConcurrentDictionary<string, long> ideaMaxIds = new ConcurrentDictionary<string, long>();

        /// <summary>
        /// 每个账户库里创意的最大 ID（下载后刷新）；没有记录时为 0。
        /// </summary>
        public static long GetIdeaMaxId(DBKey key)
        {
            long id;
            return ideaMaxIds.TryGetValue(key.ToString(), out id) ? id : 0;
        }

        /// <summary>
        /// 下载提交之后刷新这个库里创意的最大 ID。
        /// </summary>
        public static void UpdateIdeaMaxId(DBKey key)
        {
            try
            {
                object max = BIdeaBase.GetScalar(key, null, null, null, null, "max([IdeaID])");
                ideaMaxIds[key.ToString()] = max == null || max == DBNull.Value ? 0 : Convert.ToInt64(max);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("刷新创意最大ID失败", ex);
            }
        }
    }
}
