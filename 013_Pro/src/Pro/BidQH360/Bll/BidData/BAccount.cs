using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 推广账户: the one account row of an account's database.
    /// </summary>
    public class BAccount : BAccountBase
    {
        /// <summary>
        /// 取账户信息; null when the database holds no account row or the read fails.
        /// </summary>
        public static MAccount GetList(DBKey key, params EAccount[] columns)
        {
            return GetList(key, null, null, null, null, columns)?.FirstOrDefault();
        }

        /// <summary>
        /// 账户结构已下载到本地（账户库里有账户行）。
        /// </summary>
        public static bool IsDownloadAccount(DBKey dbKey)
        {
            return GetList(dbKey) != null;
        }
    }
}
