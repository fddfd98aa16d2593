using System;
using System.Collections.Generic;
using System.Linq;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.Bidding;

namespace Pro.Bll.Bidding
{
    /// <summary>
    /// The tables of a bidding database: one database per platform for the signed-in user. The
    /// screens name a platform's bidding database under several database types; a type that
    /// names Sogou, Baidu or 360 means that platform's, and so do the types only the Sogou parts
    /// name (Bid, 倍赢, 移动调价: its keyword page and rule editors; Account, User, All, ProjectAccountId,
    /// UseKeyword, AccountSet: its keyword page's tree, grid reads and cleaner); every other one the Shenma one.
    /// </summary>
    public static class BiddingStore
    {
        public static DBKey BiddingKey(DBKey key)
        {
            string name = key == null ? string.Empty : key.Type.ToString();
            DBType type = DBType.Shenma_Bidding;
            if (name.IndexOf("sogou", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("sougou", StringComparison.OrdinalIgnoreCase) >= 0 || name.Contains("搜狗")
                || (key != null && (key.Type == DBType.Bid || key.Type == DBType.倍赢 || key.Type == DBType.移动调价 || key.Type == DBType.Account || key.Type == DBType.User
                    || key.Type == DBType.All || key.Type == DBType.ProjectAccountId || key.Type == DBType.UseKeyword || key.Type == DBType.AccountSet)))
                type = DBType.SogouBidding;
            else if (name.IndexOf("baidu", StringComparison.OrdinalIgnoreCase) >= 0 || name.Contains("百度"))
                type = DBType.BAIDU_BID;
            else if (name.IndexOf("360", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("qihu", StringComparison.OrdinalIgnoreCase) >= 0)
                type = DBType.QIHU360_BID;
            return new DBKey { Type = type };
        }

        public static DShenmaTable<MBidding> Bidding(DBKey key)
        {
            return new DShenmaTable<MBidding>(BiddingKey(key), "Bidding", "Biddinguuid", Enum.GetNames(typeof(EBidding)));
        }

        public static DShenmaTable<MBiddingRules> Rules(DBKey key)
        {
            return new DShenmaTable<MBiddingRules>(BiddingKey(key), "BiddingRules", "Biddinguuid", null);
        }

        public static DShenmaTable<MTask> Task(DBKey key)
        {
            return new DShenmaTable<MTask>(BiddingKey(key), "Task", "Taskuuid", Enum.GetNames(typeof(ETask)));
        }

        public static DShenmaTable<MFolder> Folder(DBKey key)
        {
            return new DShenmaTable<MFolder>(BiddingKey(key), "Folder", "Folderuuid", Enum.GetNames(typeof(EFolder)));
        }

        /// <summary>
        /// A keyword is in one folder at most, so the relation is keyed by the keyword id.
        /// </summary>
        public static DShenmaTable<MFolderRelation> FolderRelation(DBKey key)
        {
            return new DShenmaTable<MFolderRelation>(BiddingKey(key), "FolderRelation", "keywordid", Enum.GetNames(typeof(EFolderRelation)));
        }

        public static DShenmaTable<MBidRankMemory> RankMemory(DBKey key)
        {
            return new DShenmaTable<MBidRankMemory>(BiddingKey(key), "BidRankMemory", "RankId", null);
        }

        public static DShenmaTable<MTaskLogALL> TaskLog(DBKey key)
        {
            return new DShenmaTable<MTaskLogALL>(BiddingKey(key), "TaskLog", "TaskLoguuid", null);
        }

        // The conditions these give narrow the others (AND; a SqlWhere's own default joins with OR).
        public static SqlWhere In(string column, System.Collections.IEnumerable values)
        {
            return new SqlWhere { ColumnName = column, Connection = ConnectionSign.And, Search = SearchSign.Contain, Value = values };
        }

        public static SqlWhere Is(string column, object value)
        {
            return new SqlWhere { ColumnName = column, Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = value };
        }

        /// <summary>
        /// Ids given as text or numbers, as numbers.
        /// </summary>
        public static List<long> Ids(System.Collections.IEnumerable ids)
        {
            List<long> list = new List<long>();
            if (ids == null) return list;
            foreach (object id in ids)
            {
                long value;
                if (id != null && long.TryParse(id.ToString(), out value)) list.Add(value);
            }
            return list;
        }
    }
}

namespace Pro.Bll.Bidding
{
    /// <summary>
    /// Parameters of this computer: the client id the bid rules are stamped with (a uuid made on
    /// first use and kept in the user's application data).
    /// </summary>
    public static class LocalParaFactory
    {
        private static string clientId;

        public static string GetClientID()
        {
            if (clientId != null) return clientId;
            try
            {
                string folder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Pro");
                string file = System.IO.Path.Combine(folder, "clientid");
                if (System.IO.File.Exists(file)) clientId = System.IO.File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(clientId))
                {
                    clientId = System.Guid.NewGuid().ToString();
                    System.IO.Directory.CreateDirectory(folder);
                    System.IO.File.WriteAllText(file, clientId);
                }
            }
            catch (System.Exception)
            {
                if (string.IsNullOrEmpty(clientId)) clientId = System.Guid.NewGuid().ToString();
            }
            return clientId;
        }
    }
}
